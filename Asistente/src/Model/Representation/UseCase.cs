/*
 * Models a use case as a named collection of screens and derives its IFPUG transactional function
 * from them. ConvertToIfpugModel builds a TransformedUseCase, takes the function type from the
 * stored Type or from the Identifier singleton, adds DET and FTR counts, and puts the result into
 * the given model. When OverwrittenMeasuresIfpug is set, the stored Type, Dets and Ftrs are used
 * as they are. Otherwise both counts walk every screen's panels and master-detail panels,
 * gathering controls and the entities they reach. Controls are deduplicated by name for DETs, and
 * entities by name for FTRs.
 */
using Asistente.Managers;
using Asistente.Model.General;
using Asistente.Model.IFPUG;
using Asistente.Model.IFPUG.MeasureUtilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System;

namespace Asistente.Model.Representation
{
    public class UseCase : Element, IElement
    {
        public int Dets { get; set; }

        public int Ftrs { get; set; }

        public TransactionalFunctionType Type { get; set; }

        public bool OverwrittenMeasuresIfpug { get; set; }

        public int Entries { get; set; }

        public int Exits { get; set; }

        public int Reads { get; set; }

        public int Writes { get; set; }

        public int CosmicPoints { get; set; }

        public bool OverwrittenMeasuresCosmic { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool DisplayMessage { get; set; }

        public bool Auditable { get; set; }

        public UseCasePattern Pattern { get; set; }

        private Collection<Screen> screens;
        public Collection<Screen> Screens
        {
            get { return screens; }
            set { screens = value; }
        }

        public UseCaseLayout UseCaseLayout { get; set; }

        public UseCaseCardinality UseCaseCardinaity { get; set; }

        public UseCaseComplexity UseCaseComplexity { get; set; }

        public UseCaseLayoutCombinations UseCaseLayoutCombinations { get; set; }

        /// <summary>
        /// Starts with an empty screen collection and takes its Name from the Numerator singleton,
        /// keyed by this object's runtime type.
        /// </summary>
        internal UseCase()
        {
            screens = new Collection<Screen>();
            Name = Numerator.Instance.GetName(this.GetType());
        }

        /// <summary>
        /// Asking to remove a screen that is not in Screens does nothing.
        /// </summary>
        public void DeleteScreen(Screen screen)
        {
            if (Screens.Contains(screen)) Screens.Remove(screen);
        }

        /// <summary>
        /// The panel is handed to every screen, and each screen decides for itself what to do with
        /// a panel it does not hold.
        /// </summary>
        public void DeletePanel(Panel panel)
        {
            foreach (var screen in Screens)
            {
                screen.DeletePanel(panel);
            }
        }

        /// <summary>
        /// Each new screen gets a Numerator-generated name, which also becomes its initial
        /// description, and is appended to the end of Screens.
        /// </summary>
        public Screen NewScreen()
        {
            var screen = new Screen();
            screen.Name = Numerator.Instance.GetName(screen.GetType());
            screen.Description = screen.Name;
            Screens.Add(screen);
            return screen;
        }

        /// <summary>
        /// Returns the model that was passed in, not the new transformed use case, after adding
        /// that use case to it.
        /// </summary>
        public IMeasurable ConvertToIfpugModel(IfpugModel ifpugModel)
        {
            var transformedUseCase = new TransformedUseCase
            {
                UseCase = this
            };
            if (OverwrittenMeasuresIfpug)
            {
                transformedUseCase.TransactionalFunction.Type = Type;
            }
            else
            {
                // The type is derived from the use case's structure only when no manual override
                // is active.
                transformedUseCase.TransactionalFunction.Type = Identifier.Instance.Identify(this);
            }
            transformedUseCase.AddDet(GetDets());
            transformedUseCase.AddFtr(GetFtrs());
            ifpugModel.Add(transformedUseCase);
            return ifpugModel;
        }

        /// <summary>
        /// The FTR count is the number of distinct entity names reached from all screens. For
        /// example, one panel editing Customer plus a read-only Query using Customer and Order
        /// gives 2.
        /// </summary>
        private int GetFtrs()
        {
            if (OverwrittenMeasuresIfpug) return Ftrs;
            else
            {
                List<Entity> entities = new List<Entity>();
                foreach (var screen in Screens)
                {
                    foreach (var panel in screen.Panels)
                    {
                        // Panels that are not EditablePanel are read through their data group, as
                        // ReadOnlyPanel.
                        if (typeof(EditablePanel).IsAssignableFrom(panel.GetType()))
                        {
                            AddIfNotContains(entities, GetEntitiesEditablePanel(panel as EditablePanel));
                        }
                        else
                            AddIfNotContains(entities, GetEntitiesReadOnlyPanel(panel as ReadOnlyPanel));
                    }

                    foreach (var masterDetail in screen.MasterDetails)
                    {
                        if (masterDetail.Master != null)
                        {
                            AddIfNotContains(entities, GetEntitiesEditablePanel(masterDetail.Master));
                        }
                        foreach (var detail in masterDetail.Details)
                        {
                            AddIfNotContains(entities, GetEntitiesEditablePanel(detail));
                        }
                    }

                    // GetControls covers all screens, not just the current one, so this loop runs
                    // again for every screen. The name check in AddIfNotContains keeps those
                    // repeats from raising the count.
                    foreach (var control in GetControls())
                    {
                        AddIfNotContains(entities, GetEntitiesControl(control));
                    }
                }
                return entities.Count;
            }
        }

        /// <summary>
        /// Adds each control's pattern DET value times its Quantity, then 3 if Auditable, 1 for
        /// DisplayMessage, 1 for the LogicDelete pattern, one per screen action and each graph's
        /// Parameters. For example, two controls worth 1 each with Quantity 2 and 1, auditable,
        /// with a message and 2 actions: 2+1+3+1+2 = 9.
        /// </summary>
        private int GetDets()
        {
            if (OverwrittenMeasuresIfpug) return Dets;
            else
            {
                int dets = 0;
                List<string> names = new List<string>();
                foreach (var c in GetControls())
                {
                    // A later control whose name was already counted is skipped entirely, even if
                    // its pattern or Quantity differ.
                    if (!names.Contains(c.Name))
                    {
                        dets += ControlManager.Instance.GetDetTransactionalFunction(c.ControlPattern) * c.Quantity;
                        names.Add(c.Name);
                    }
                }
                if (Auditable)
                {
                    dets += 3;
                }
                if (DisplayMessage)
                {
                    dets++;
                }
                if (Pattern == UseCasePattern.LogicDelete)
                {
                    dets++;
                }
                foreach (Screen screen in Screens)
                {
                    dets += screen.Actions.Count;
                }
                foreach (Graph graph in GetGraphs())
                {
                    dets += graph.Parameters;
                }
                return dets;
            }
        }

        /// <summary>
        /// Matches on the exact runtime type, so panels of a type derived from Graph are not
        /// included.
        /// </summary>
        private IEnumerable<Graph> GetGraphs()
        {
            return Screens
                .SelectMany(screen => screen.Panels, (screen, panel) => new { screen, panel })
                .Where(e => e.panel.GetType() == typeof(Graph))
                .Select(e => e.panel as Graph)
                .ToList();
        }

        /// <summary>
        /// Deduplicates by entity Name, not by reference. Two distinct Entity objects with the same
        /// name count once, and the first one seen is kept.
        /// </summary>
        private void AddIfNotContains(List<Entity> entities, IEnumerable<Entity> list)
        {
            foreach (var entity in list)
            {
                if (!Contains(entities, entity.Name))
                {
                    entities.Add(entity);
                }
            }
        }

        private bool Contains(IEnumerable<Entity> entities, string entityName)
        {
            return entities.Any((entity) => entity.Name.Equals(entityName));
        }

        /// <summary>
        /// Only a DataGroup whose runtime type is exactly Query is expanded into its used entities.
        /// Any other data group is added as a single entity, and a null data group yields an empty
        /// list.
        /// </summary>
        private List<Entity> GetEntitiesReadOnlyPanel(ReadOnlyPanel readOnlyPanel)
        {
            List<Entity> entities = new List<Entity>();
            if (readOnlyPanel.DataGroup != null)
            {
                if (readOnlyPanel.DataGroup.GetType() == typeof(Query))
                {
                    var query = readOnlyPanel.DataGroup as Query;
                    if (query != null)
                        entities.AddRange(query.UsedEntities);
                }
                else
                {
                    entities.Add(readOnlyPanel.DataGroup as Entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// Uses the same rule as for read-only panels: an exact Query is expanded into its used
        /// entities, and any other data group is added as one entity.
        /// </summary>
        private List<Entity> GetEntitiesControl(Control control)
        {
            List<Entity> entities = new List<Entity>();
            var dataGroup = control.DataGroup;
            if (dataGroup != null)
            {
                if (dataGroup.GetType() == typeof(Query))
                {
                    var query = dataGroup as Query;
                    if (query != null)
                        entities.AddRange(query.UsedEntities);
                }
                else
                {
                    entities.Add(dataGroup as Entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// Takes the panel's own entity plus every entity in UpdatesDeletesCascade, skipping either
        /// one when it is null.
        /// </summary>
        private List<Entity> GetEntitiesEditablePanel(EditablePanel panel)
        {
            List<Entity> entities = new List<Entity>();
            if (panel.Entity != null)
            {
                entities.Add(panel.Entity);
            }
            if (panel.UpdatesDeletesCascade != null)
            {
                entities.AddRange(panel.UpdatesDeletesCascade);
            }
            return entities;
        }

        /// <summary>
        /// Flattens the controls of every panel and of each master-detail's master and details,
        /// across all screens. Duplicates are kept here, and callers filter them by name.
        /// </summary>
        private IEnumerable<Control> GetControls()
        {
            List<Control> controls = new List<Control>();
            foreach (Screen screen in Screens)
            {
                foreach (Panel panel in screen.Panels)
                {
                    controls.AddRange(panel.Controls);
                }
                foreach (MasterDetail md in screen.MasterDetails)
                {
                    if (md.Master != null)
                    {
                        controls.AddRange(md.Master.Controls);
                    }
                    foreach (EditablePanel detail in md.Details)
                    {
                        controls.AddRange(detail.Controls);
                    }
                }
            }
            return controls;
        }

        /// <summary>
        /// MemberwiseClone copies every field shallowly. Screens is then replaced by a new
        /// collection of cloned screens, so the copy's screens are separate objects. Other
        /// reference-typed properties stay shared with the original.
        /// </summary>
        public UseCase Clone()
        {
            var useCase = (UseCase)this.MemberwiseClone();
            var screens = new Collection<Screen>();
            foreach (var item in this.Screens)
            {
                screens.Add(item.Clone());
            }
            useCase.Screens = screens;
            return useCase;
        }

        /// <summary>
        /// Dets and Ftrs are printed only when the override is active, and the FTR value is
        /// labelled RET.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            if (OverwrittenMeasuresIfpug)
            {
                sb.AppendLine("Has OverwrittenMeasuresIfpug enable");
                sb.AppendLine("DET: " + Dets);
                sb.AppendLine("RET: " + Ftrs);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Only the first screen receives the action, and with no screens the call does nothing.
        /// </summary>
        internal void NewAction(UseCase useCase)
        {
            if (Screens.Count != 0)
            {
                Screens[0].NewUseCaseAction(useCase);
            }
        }
    }
}
