/*
 * A screen in the model holds three lists: master-details, panels and actions. The constructor
 * creates each list empty, so the New methods can add to them at once. Each New method builds an
 * element, names it through the shared Numerator singleton using the element's runtime type,
 * appends it to the matching list and returns it. Deleting a panel clears it from the screen and
 * from every master-detail. Clone yields a copy whose lists hold clones of the original's
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Asistente.Managers;


namespace Asistente.Model.Representation
{
    public class Screen : Element, Model.General.IElement
    {
        #region Atributos

        private Collection<MasterDetail> masterDetails;
        private Collection<Panel> panels;
        private Collection<Action> actions;

        #endregion Atributos

        #region Propiedades

        public string Name { get; set; }

        public string Description { get; set; }

        public Collection<MasterDetail> MasterDetails
        {
            get
            {
                return this.masterDetails;
            }
            set
            {
                this.masterDetails = value;
            }
        }

        public Collection<Panel> Panels
        {
            get
            {
                return this.panels;
            }
            set
            {
                this.panels = value;
            }
        }

        public Collection<Action> Actions
        {
            get
            {
                return this.actions;
            }
            set
            {
                this.actions = value;
            }
        }

        #endregion Propiedades

        #region Constructor

        public Screen()
        {
            panels = new Collection<Panel>();
            actions = new Collection<Action>();
            this.masterDetails = new Collection<MasterDetail>();
        }

        #endregion Constructor

        #region Métodos

        internal void DeleteMasterDetail(MasterDetail masterDetail)
        {
            // A master-detail that is not in the list leaves the screen unchanged.
            if (this.MasterDetails.Contains(masterDetail))
                this.MasterDetails.Remove(masterDetail);
        }

        internal void DeletePanel(Panel panel)
        {
            if (this.Panels.Contains(panel))
                this.Panels.Remove(panel);

            // This loop runs even when the panel was not on the screen itself, so a panel held
            // only by a master-detail is still removed there.
            foreach (MasterDetail masterDetail in this.MasterDetails)
            {
                masterDetail.DeletePanel(panel);
            }
        }

        public Screen Clone()
        {
            // MemberwiseClone copies Name, Description and the three list references; the lists
            // are replaced below so that adding to or removing from the copy does not change the
            // original.
            Screen clone = (Screen)this.MemberwiseClone();
            Collection<Action> actions = new Collection<Action>();
            Collection<MasterDetail> masterDetails = new Collection<MasterDetail>();
            Collection<Panel> panels = new Collection<Panel>();
            foreach (Action action in this.Actions)
            {
                actions.Add(action.Clone());
            }
            clone.Actions = actions;
            foreach (MasterDetail masterDetail in this.MasterDetails)
            {
                masterDetails.Add(masterDetail.Clone());
            }
            clone.MasterDetails = masterDetails;
            foreach (Panel panel in this.Panels)
            {
                panels.Add(panel.Clone());
            }
            clone.Panels = panels;
            return clone;
        }

        public Action NewAction()
        {
            Action action = new Action();
            // The name comes from the type passed in, here Action, so the numbering belongs to
            // actions rather than to the screen.
            action.Name = Numerator.Instance.GetName(action.GetType());
            this.Actions.Add(action);
            return action;
        }

        public Action NewUseCaseAction(UseCase useCase)
        {
            Action action = new Action();
            action.Name = Numerator.Instance.GetName(action.GetType());
            // Apart from this link to the use case, it builds the action the same way as
            // NewAction.
            action.UseCase = useCase;
            this.Actions.Add(action);
            return action;
        }

        private Panel CreatePanel(Panel panel)
        {
            // GetType returns the concrete subtype passed in, so a new Form is named with the Form
            // type, not with Panel.
            panel.Name = Numerator.Instance.GetName(panel.GetType());
            this.Panels.Add(panel);
            return panel;
        }

        public Form NewForm()
        {
            // The cast keeps the same object, since CreatePanel returns the instance it was given.
            return this.CreatePanel(new Form()) as Form;
        }

        public Filter NewFilter()
        {
            return this.CreatePanel(new Filter()) as Filter;
        }

        public Graph NewGraph()
        {
            return this.CreatePanel(new Graph()) as Graph;
        }

        public Grid NewGrid()
        {
            return this.CreatePanel(new Grid()) as Grid;
        }

        public Report NewReport()
        {
            return this.CreatePanel(new Report()) as Report;
        }

        public MasterDetail NewMasterDetail()
        {
            MasterDetail masterDetail = new MasterDetail();
            masterDetail.Name = Numerator.Instance.GetName(masterDetail.GetType());
            this.masterDetails.Add(masterDetail);
            return masterDetail;
        }
        #endregion
    }
}
