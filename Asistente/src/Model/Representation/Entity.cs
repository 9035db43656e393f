/*
 * Computes an entity's DET and RET counts from an Application's screens and adds the result to the
 * IFPUG model. ConvertToIfpugModel resets two tracking lists and builds a TransformedEntity, which
 * it fills through GetDets and GetRets. Those methods walk every use case, screen, panel and
 * master-detail, and they match entities by Name rather than by reference. The panels and
 * master-details that contributed are recorded for PanelDet and MasterDetailRet. When
 * OverwrittenMeasures is set, the stored Dets and Rets are used instead and nothing is recorded.
 */
namespace Asistente.Model.Representation
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using General;
    using Asistente.Model.IFPUG;
    using IFPUG.MeasureUtilities;
    /// <summary>
    /// Encapsula datos de una entidad: nombre y lista de atributos.
    /// </summary>
    public class Entity : DataGroup
    {
        /// <summary>
        /// Runtime-only results of the last conversion, excluded from XML and binary serialization;
        /// both are null until ConvertToIfpugModel runs.
        /// </summary>
        [XmlIgnore]
        [System.NonSerialized]
        private List<MasterDetail> masterDetailsRet = null;
        /// <summary>
        /// Lista que indica los paneles que afectan al DET de EIs para este ILF
        /// </summary> 
        [XmlIgnore]
        [System.NonSerialized]
        private List<EditablePanel> panelDet = null;


        public bool IsMaintained { get; set; }
        public int Dets { get; set; }
        public int Rets { get; set; }
        public bool OverwrittenMeasures { get; set; }

        /// <summary>
        /// Lista que indica los MasterDetail ocupados para calcular los RET.
        /// </summary>
        [XmlIgnore]
        public List<MasterDetail> MasterDetailRet
        {
            // Returns the list itself rather than a copy, and null before the first conversion;
            // each conversion replaces it with a new list.
            get
            {
                return masterDetailsRet;
            }
        }
         /// <summary>
        /// Lista que indica los paneles que afectan al DET de EIs para este ILF
        /// </summary>  
        [XmlIgnore]
        public List<EditablePanel> PanelDet
        {
            get
            {
                return panelDet;
            }
        }

        /// <summary>
        /// Indica que la entidad pertenece al modelo final.
        /// </summary>
        private bool isChecked = false;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
            }
        }

        public IMeasurable ConvertToIfpugModel(IfpugModel ifpugModel)
        {
            // These lists must exist before GetDets and GetDetails run, because both add to them;
            // recreating them on each call keeps an earlier conversion's results out.
            masterDetailsRet = new List<MasterDetail>();
            panelDet = new List<EditablePanel>();
            //Generación de ILF
            TransformedEntity te = new TransformedEntity
            {
                Entity = this,
                DataFunction = {Type = Identifier.Instance.Identify(this)}
            };
            // The nested initializer above sets Type on the DataFunction that the
            // TransformedEntity constructor already created; the model is returned as the
            // IMeasurable result.
            te.AddDet(GetDets(ifpugModel.App));
            te.AddRet(GetRets(ifpugModel.App));
            ifpugModel.Add(te);
            return ifpugModel;
        }

        private int GetRets(Application app)
        {
            // An entity that is never a master counts as one RET. A master gets the total number
            // of details, which is 0 if its master-details have no details.
            if (this.OverwrittenMeasures)
                return this.Rets;
            return this.IsMaster(app) ? this.GetDetails(app) : 1;
        }

        private int GetDets(Application app)
        {
            if (this.OverwrittenMeasures)
                return this.Dets;
            int detValue = 0;
            // Each control name is counted once across all of the entity's panels, and a panel
            // enters panelDet only if one of its controls was counted. Example: P1 has Name and
            // Tags (Quantity 3) and P2 has only Name. The total is weight(Name)·1 +
            // weight(Tags)·3, and only P1 is recorded.
            List<string> controlNames = new List<string>();
            foreach (var editablePanel in this.GetEditablePanels(app))
            {
                foreach (var control in editablePanel.Controls)
                {
                    if (controlNames.Contains(control.Name))
                        continue;
                    detValue += ControlManager.Instance.GetDetDataFunction(control.ControlPattern) * control.Quantity;
                    controlNames.Add(control.Name);
                    if (!panelDet.Contains(editablePanel))
                    {
                        panelDet.Add(editablePanel);
                    }
                }
            }
            return detValue;
        }

        private int GetDetails(Application app)
        {
            int retValue = 0;
            // Master-details are deduplicated by Name, so one shown on several screens adds its
            // details once. Example: A with 2 details on two screens plus B with 1 detail gives 3.
            List<string> masterDetailNames = new List<string>();
            foreach (var useCase in app.UseCases)
            {
                foreach (var screen in useCase.Screens)
                {
                    foreach (var md in screen.MasterDetails)
                    {
                        if (md.Master != null && md.Master.Entity != null && md.Master.Entity.Name.Equals(Name))
                        {
                            if (!masterDetailNames.Contains(md.Name))
                            {
                                retValue += md.Details.Count();
                                masterDetailNames.Add(md.Name);
                                if (!masterDetailsRet.Contains(md))
                                {
                                    masterDetailsRet.Add(md);
                                }
                            }
                        }
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Valida si las entidades son master de un masterdetail
        /// </summary>
        private bool IsMaster(Application app)
        {
            // Applies the same master test as GetDetails.
            return app.UseCases.SelectMany(useCase => useCase.Screens,
                                           (useCase, screen) => new {useCase, screen})
                .SelectMany(e => e.screen.MasterDetails, (e, masterDetail) => masterDetail).
                Any(masterDetail => masterDetail.Master != null && masterDetail.Master.Entity != null && masterDetail.Master.Entity.Name.Equals(Name));
        }

        /// <summary>
        /// Obtienen los paneles editables para esta entidad
        /// </summary>
        private IEnumerable<EditablePanel> GetEditablePanels(Application app)
        {
            // A panel listed both on a screen and in a master-detail is collected twice; GetDets
            // tolerates this through its name check and its Contains check.
            List<Panel> panels = new List<Panel>();
            foreach (var useCase in app.UseCases)
            {
                foreach (var screen in useCase.Screens)
                {
                    panels.AddRange(screen.Panels);
                    foreach (var masterDetail in screen.MasterDetails)
                    {
                        if (masterDetail.Master != null)
                        {
                            panels.Add(masterDetail.Master);
                        }
                        panels.AddRange(masterDetail.Details);
                    }
                }
            }
            List<EditablePanel> editablePanels = new List<EditablePanel>();
            foreach (var panel in panels)
            {
                // Keeps EditablePanel and its subclasses but drops any panel whose runtime type is
                // exactly Filter, then keeps only panels bound to an entity with this Name.
                if (typeof (EditablePanel).IsAssignableFrom(panel.GetType()) && 
                    panel.GetType()!=typeof(Filter))
                {
                    EditablePanel editablePanel = panel as EditablePanel;  
                    if (editablePanel.Entity != null)
                    {
                        if (editablePanel.Entity.Name.Equals(Name))
                        {
                            editablePanels.Add(editablePanel);
                        }
                    }
                }
            }
            return editablePanels;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            // DET and RET are printed only for overwritten measures.
            if (this.OverwrittenMeasures)
            {
                sb.AppendLine("Has OverwrittenMeasuresIfpug enable");
                sb.AppendLine("DET: " + this.Dets);
                sb.AppendLine("RET: " + this.Rets);
            }
            return sb.ToString();
        }
    }
}
