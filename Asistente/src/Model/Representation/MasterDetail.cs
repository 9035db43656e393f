/*
 * Groups one master panel with a list of detail panels. NewForm, NewFilter and NewGrid build a
 * panel named by Numerator. The NewMaster methods put the result in Master, replacing any previous
 * master, and the NewDetail methods append it to Details. Clone copies every panel, and
 * DeletePanel detaches one by reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Asistente.Model.General;
using Asistente.Managers;

namespace Asistente.Model.Representation
{
    public class MasterDetail:Element, IElement
    {        
        public String Name { get; set; }

        public EditablePanel Master { get; set; }

        public Collection<EditablePanel> Details{ get; set; }

        public MasterDetail()
        {
            this.Details = new Collection<EditablePanel>();
        }

        public MasterDetail Clone()
        {
            // MemberwiseClone copies Name and the flags but would leave Master and Details shared,
            // so both are replaced with clones below. A null Master stays null.
            MasterDetail clon = (MasterDetail)this.MemberwiseClone();
            Collection<EditablePanel> details = new Collection<EditablePanel>();
            clon.Master = this.Master != null ? (EditablePanel) this.Master.Clone() : null;
            foreach (EditablePanel panel in this.Details)
            {
                details.Add((EditablePanel) panel.Clone());
            }
            clon.Details = details;
            return clon;
        }

        private Panel CreatePanel(Panel panel)
        {
            // The panel is named by its runtime type and the same object is returned, so the casts
            // in NewForm, NewFilter and NewGrid cannot give null.
            panel.Name = Numerator.Instance.GetName(panel.GetType());
            return panel;
        }

        public Form NewForm()
        {
            return CreatePanel(new Form()) as Form;
        }

        public Filter NewFilter()
        {
            return CreatePanel(new Filter()) as Filter;
        }

        public Grid NewGrid()
        {
            return CreatePanel(new Grid()) as Grid;
        }

        internal EditablePanel NewMasterFilter()
        {
            EditablePanel filter = NewFilter();
            // Overwrites Master, so any previous master is no longer referenced by this group.
            this.Master = filter;
            return filter;
        }

        internal EditablePanel NewMasterForm()
        {
            EditablePanel form = NewForm();
            this.Master = form;
            return form;
        }

        internal EditablePanel NewMasterGrid()
        {
            EditablePanel grid = NewGrid();
            this.Master = grid;
            return grid;
        }

        internal EditablePanel NewDetailFilter()
        {
            EditablePanel filter = NewFilter();
            this.Details.Add(filter);
            return filter;
        }

        internal EditablePanel NewDetailForm()
        {
            EditablePanel form = NewForm();
            this.Details.Add(form);
            return form;
        }

        internal EditablePanel NewDetailGrid()
        {
            EditablePanel grid = NewGrid();
            this.Details.Add(grid);
            return grid;
        }

        public void DeletePanel(Panel panel)
        {            
            // Both checks run, so a panel that is both master and a detail leaves both places.
            // Remove takes out only the first matching detail, and the cast succeeds because
            // Details holds only EditablePanel.
            if (this.Master == panel)
                this.Master = null;
            if (this.Details.Contains<Panel>(panel))
                this.Details.Remove(panel as EditablePanel);
        }
    }
}
