/*
 * Turns an application's use-case model into a COSMIC model with one functional process per use
 * case. Each process gets Entry, Exit, Read and Write movements whose interest objects are named
 * after entities, panels, controls or the use case itself. Convert drives the walk, and
 * ConvertUseCase either copies the use case's overridden counts or visits its screens, passing
 * master-detail groups and then panels to the panel converters, which all end in
 * ConvertPanelsControls. Every converter takes the functional process, adds movements to it and
 * returns that same object, so results pile up in the one process created per use case. Whether an
 * entity also gets a Write depends on the use-case pattern, and filter panels gain an Exit only
 * when the related-panel checks succeed.
 */
using Asistente.Model.Representation;
namespace Asistente.Model.COSMIC
{   
    public class CosmicConverter
    {
        /// <summary>
        /// Created eagerly by the static initializer, so the null check in the getter only matters
        /// if this field is cleared.
        /// </summary>
        private static CosmicConverter instance = new CosmicConverter();
        public static CosmicConverter Instance
        {
            get
            {
                if (instance == null)
                    instance = new CosmicConverter();
                return instance;
            }
        }
        /// <summary>
        /// Example: an application with use cases "Login" and "Pay" yields a model holding "FP -
        /// Login" and "FP - Pay", in the order of app.UseCases.
        /// </summary>
        public CosmicModel Convert(Asistente.Model.Representation.Application app)
        {
            CosmicModel model = new CosmicModel(app);
            FunctionalProcess fp;
            foreach (UseCase useCase in app.UseCases)
            {
                fp = new FunctionalProcess("FP - " + useCase.Name);
                // The process is registered before it is filled; ConvertUseCase adds movements to
                // this same object and returns it, so the reassignment below leaves the reference
                // unchanged.
                model.addFunctionalProcess(fp);
                fp = ConvertUseCase(useCase, fp);
            }
            return model;
        }

        private FunctionalProcess ConvertUseCase(UseCase useCase, FunctionalProcess fp)
        {
            //*******************USE CASE******************
            //Paso 0: Si el caso de uso esta sobrecargado entonces se llama a convertUseCaseOverwrite(caseUSe, fp) y termina el método.
            if (useCase.OverwrittenMeasuresCosmic)
            {
                // With overridden measures the screens are not visited at all; only the four
                // counts stored on the use case decide the movements.
                fp = ConvertOverwriteUseCase(useCase, fp);
            }
            else
            {
                //*******************USE CASE******************
                //Paso 1: Validar los atributos del casodeuso para agregar su respectivo BM
                if (useCase.DisplayMessage)
                {
                    // One Exit per use case for its messages, named "Messages " plus the use case
                    // name.
                    fp.AddExitMovement(new InterestObject("Messages " + useCase.Name));
                }
                // auditable
                if (useCase.Auditable)
                {
                    // An auditable use case adds one movement of each of the four types, all on
                    // the same interest object; with DisplayMessage also set, a use case "Pay"
                    // starts with 5 movements before any screen is read.
                    fp.AddExitMovement(new InterestObject("Is Auditable " + useCase.Name));
                    fp.AddEntryMovement(new InterestObject("Is Auditable " + useCase.Name));
                    fp.AddReadMovement(new InterestObject("Is Auditable " + useCase.Name));
                    fp.AddWriteMovement(new InterestObject("Is Auditable " + useCase.Name));
                }
                //*******************Screen********************
                //Paso 2: Recorrer las pantallas del caso de uso.

                foreach (Screen screen in useCase.Screens)
                {
                    // On each screen the master-detail groups are converted before the screen's
                    // own panels.
                    foreach (MasterDetail md in screen.MasterDetails)
                    {
                        //Maestro Detalle
                        fp = ConvertMasterDetail(fp, screen, useCase, md);
                    }
                    foreach (Asistente.Model.Representation.Panel panel in screen.Panels)
                    {
                        System.Type type = panel.GetType();
                        // Editable panels are tested first, so a type that is both editable and
                        // read-only is handled as editable; panels of any other type add nothing.
                        if (typeof(Asistente.Model.Representation.EditablePanel).IsAssignableFrom(type))
                        {
                            //Panel Editable
                            fp = ConvertEditablePanel(fp, useCase, screen, (EditablePanel)panel);
                        }
                        //Si el panel puede leer
                        else if (typeof(ReadOnlyPanel).IsAssignableFrom(type))
                        {
                            //Panel readOnly
                            fp = ConvertReadOnlyPanel(fp, screen, useCase, (ReadOnlyPanel)panel);
                        }
                    }
                }
            }
            return fp;
        }

        /*←←←Converts the EditablePanels to CFP'm←←←*/
        private FunctionalProcess ConvertEditablePanel(FunctionalProcess fp, UseCase useCase, Screen screen, EditablePanel panel)
        {
            // Exact type comparison: only a panel whose runtime type is Filter itself takes this
            // branch, and subclasses of Filter are treated as ordinary editable panels.
            if (panel.GetType() == typeof(Filter))
            {
                if (panel.Entity != null)
                {
                    fp.AddReadMovement(new InterestObject(panel.Entity.Name));
                }
                // Unlike a filter used as a master, a standalone filter gets its Exit only when
                // another editable panel of the use case shares or cascades its entity.
                if (HaveRelatedPanels(panel, useCase))
                    fp.AddExitMovement(new InterestObject(panel.Name));
            }
            else
            {
                if (panel.Entity != null)
                {
                    // Read-only style patterns (Login, Search, List, View) still read the panel's
                    // entity but never write it.
                    if (useCase.Pattern != UseCasePattern.Login &&
                        useCase.Pattern != UseCasePattern.Search &&
                        useCase.Pattern != UseCasePattern.List &&
                        useCase.Pattern != UseCasePattern.View)
                        fp.AddWriteMovement(new InterestObject(panel.Entity.Name));
                    fp.AddReadMovement(new InterestObject(panel.Entity.Name));
                }
                // Cascaded entities are skipped for LogicDelete use cases; for other patterns they
                // go through the cascade converter, which applies its own, longer pattern filter.
                if (!(useCase.Pattern == UseCasePattern.LogicDelete))
                {
                    fp = ConvertEditablePanelUpDelCascadeEntities(fp, useCase, panel);
                }
            }
            // Controls are converted for filter and non-filter panels alike, after the panel-level
            // movements.
            fp = ConvertPanelsControls(fp, screen, useCase, panel);
            return fp;
        }

        //convierte las entidades cascadas en cead
        //←←←←←Convert the Update Delete Cascade Entities in CEAD←←←←←
        private FunctionalProcess ConvertEditablePanelUpDelCascadeEntities(FunctionalProcess fp, UseCase useCase, EditablePanel panel)
        {
            // Each cascaded entity gets one Read, plus one Write only outside Login, Search, List,
            // CreateReadUpdateDelete, LogicDelete and View; with an empty cascade list nothing is
            // added.
            foreach (Entity e in panel.UpdatesDeletesCascade)
            {
                if (useCase.Pattern != UseCasePattern.Login &&
                    useCase.Pattern != UseCasePattern.Search &&
                    useCase.Pattern != UseCasePattern.List &&
                    useCase.Pattern != UseCasePattern.CreateReadUpdateDelete &&
                    useCase.Pattern != UseCasePattern.LogicDelete &&
                    useCase.Pattern != UseCasePattern.View)
                    fp.AddWriteMovement(new InterestObject(e.Name));
                fp.AddReadMovement(new InterestObject(e.Name));
            }
            return fp;
        }

        /// <summary>
        /// Adds movements for each control whose Quantity is above zero; a control counts once
        /// whatever its positive Quantity is, and patterns not listed in the switch add nothing.
        /// </summary>
        public FunctionalProcess ConvertPanelsControls(FunctionalProcess fp, Screen screen, UseCase useCase, Asistente.Model.Representation.Panel panel)
        {
            foreach (Asistente.Model.Representation.Control control in panel.Controls)
            {
                if (control.Quantity > 0)
                {
                    switch (control.ControlPattern)
                    {
                        // Data-fed controls (Autocomplete, DropDownChooser, CalculatedField) read
                        // every entity used by their query and add an Exit named "panel-control";
                        // without a DataGroup only the Entry, if any, remains.
                        case ControlPattern.Autocomplete:
                            if (control.DataGroup != null)
                            {
                                Query q = control.DataGroup as Query;
                                foreach (Entity e in q.UsedEntities)
                                    fp.AddReadMovement(new InterestObject(e.Name));
                                fp.AddExitMovement(new InterestObject(panel.Name + "-" + control.Name));
                            }
                            // Example: in panel "Order", an Autocomplete "Client" whose query uses
                            // Client and Region adds Read Client, Read Region, Exit "Order-Client"
                            // and Entry "Order".
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        // A calculated field only shows data, so unlike the other two data-fed
                        // patterns it adds no Entry.
                        case ControlPattern.CalculatedField:
                            if (control.DataGroup != null)
                            {
                                Query q = control.DataGroup as Query;
                                foreach (Entity e in q.UsedEntities)
                                    fp.AddReadMovement(new InterestObject(e.Name));
                                fp.AddExitMovement(new InterestObject(panel.Name + "-" + control.Name));
                            }
                            break;
                        case ControlPattern.DropDownChooser:
                            if (control.DataGroup != null)
                            {
                                Query q = control.DataGroup as Query;
                                foreach (Entity e in q.UsedEntities)
                                    fp.AddReadMovement(new InterestObject(e.Name));
                                fp.AddExitMovement(new InterestObject(panel.Name + "-" + control.Name));
                            }
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.DropDownList:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.PatternEdit:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.PlainTextInput:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        // The one plain pattern that produces an Exit; every other plain input
                        // pattern below adds an Entry named after the panel.
                        case ControlPattern.PlainTextOutput:
                            fp.AddExitMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.RadioButton:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.SlideControl:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.SmallSetMultipleSelector:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.SmallSetSingleSelector:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.CheckBox:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.DatePicker:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.DateRangeInput:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                        case ControlPattern.StructuredEdit:
                            fp.AddEntryMovement(new InterestObject(panel.Name));
                            break;
                    }
                }
            }

            return fp;
        }
        /// <summary>
        /// A read-only panel always shows data, so it gets an Exit first, then Reads for its data
        /// source, then its controls.
        /// </summary>
        private FunctionalProcess ConvertReadOnlyPanel(FunctionalProcess fp, Screen screen, UseCase useCase, ReadOnlyPanel panel)
        {
            fp.AddExitMovement(new InterestObject(panel.Name));
            // A DataGroup that is an Entity yields one Read; any other DataGroup is cast to Query
            // and yields one Read per used entity.
            if (typeof(Asistente.Model.Representation.Entity).IsAssignableFrom(panel.DataGroup.GetType()))
            {
                Entity e = (Entity)panel.DataGroup;
                fp.AddReadMovement(new InterestObject(e.Name));
            }
            else
            {
                Query q = (Query)panel.DataGroup;
                if (q != null)
                {
                    foreach (Entity e in q.UsedEntities)
                        fp.AddReadMovement(new InterestObject(e.Name));
                }
            }
            fp = ConvertPanelsControls(fp, screen, useCase, panel);
            return fp;
        }
        /// <summary>
        /// Converts the master panel, which may be null, and then always converts the details of
        /// the group.
        /// </summary>
        public FunctionalProcess ConvertMasterDetail(FunctionalProcess fp, Screen screen, UseCase useCase, MasterDetail md)
        {
            EditablePanel master = md.Master;
            if (master != null)
            {
                if (master.GetType() == typeof(Filter))
                {
                    //si es un filtro
                    if (master.Entity != null)
                    {
                        fp.AddReadMovement(new InterestObject(master.Entity.Name));
                    }
                    // A filter acting as master gets its Exit unconditionally, with no
                    // related-panel check.
                    fp.AddExitMovement(new InterestObject(master.Name));
                    fp = ConvertPanelsControls(fp, screen, useCase, master);
                }
                else
                {
                    //Si el panel puede escribir
                    if (master.Entity != null)
                    {
                        if (useCase.Pattern != UseCasePattern.Login
                            && useCase.Pattern != UseCasePattern.Search
                            && useCase.Pattern != UseCasePattern.View
                            && useCase.Pattern != UseCasePattern.List)
                            fp.AddWriteMovement(new InterestObject(master.Entity.Name));

                        fp.AddReadMovement(new InterestObject(master.Entity.Name));
                    }
                    // For a non-filter master, cascaded entities are converted whatever the
                    // pattern, leaving the pattern filter inside the cascade converter as the only
                    // one applied.
                    fp = ConvertEditablePanelUpDelCascadeEntities(fp, useCase, master);
                    fp = ConvertPanelsControls(fp, screen, useCase, master);
                }
            }
            fp = ConvertDetailPanels(fp, screen, useCase, md);
            return fp;
        }

        /// <summary>
        /// Applies the same rules to each detail panel as to an editable panel, except that a
        /// filter detail's Exit is decided within the group and cascades use a different pattern
        /// list.
        /// </summary>
        private FunctionalProcess ConvertDetailPanels(FunctionalProcess fp, Screen screen, UseCase useCase, MasterDetail md)
        {
            foreach (EditablePanel detail in md.Details)
            {
                //Si el panel puede leer
                if (detail.GetType() == typeof(Filter))
                {
                    if (detail.Entity != null)
                    {
                        fp.AddReadMovement(new InterestObject(detail.Entity.Name));
                    }
                    // A filter detail adds an Exit only when another detail of the same group uses
                    // or cascades its entity.
                    if (HaveRelatedExitControls(detail, md))
                        fp.AddExitMovement(new InterestObject(detail.Name));
                }
                else
                {
                    //Si el panel puede escribir
                    if (detail.Entity != null)
                    {
                        if (useCase.Pattern != UseCasePattern.Login
                            && useCase.Pattern != UseCasePattern.Search
                            && useCase.Pattern != UseCasePattern.List
                            && useCase.Pattern != UseCasePattern.View)

                            fp.AddWriteMovement(new InterestObject(detail.Entity.Name));
                        fp.AddReadMovement(new InterestObject(detail.Entity.Name));
                    }
                    // Cascaded entities of a detail are skipped for CreateReadUpdateDelete,
                    // LogicDelete and Login use cases.
                    if (!(useCase.Pattern == UseCasePattern.CreateReadUpdateDelete
                       || useCase.Pattern == UseCasePattern.LogicDelete
                       || useCase.Pattern == UseCasePattern.Login
                       || useCase.Pattern == UseCasePattern.Login))
                    {
                        fp = ConvertEditablePanelUpDelCascadeEntities(fp, useCase, detail);
                    }
                }
                // Controls are converted for every detail, filter or not.
                fp = ConvertPanelsControls(fp, screen, useCase, detail);
            }
            return fp;
        }

        /// <summary>
        /// Adds numbered placeholder movements taken from the use case's stored counts; names start
        /// at 1, and a count of zero or less adds none of that type. Example: Entries 2 and Exits 1
        /// give "overwrited Entry1", "overwrited Entry2" and "overwrited Exit1".
        /// </summary>
        public FunctionalProcess ConvertOverwriteUseCase(UseCase useCase, FunctionalProcess fp)
        {
            for (int i = 1; i <= useCase.Entries; i++)
                fp.AddEntryMovement(new InterestObject("overwrited Entry" + i));
            for (int i = 1; i <= useCase.Exits; i++)
                fp.AddExitMovement(new InterestObject("overwrited Exit" + i));
            for (int i = 1; i <= useCase.Reads; i++)
                fp.AddReadMovement(new InterestObject("overwrited Read" + i));
            for (int i = 1; i <= useCase.Writes; i++)
                fp.AddWriteMovement(new InterestObject("overwrited Write" + i));
            return fp;
        }

        /*←←←Determina si el panel puede mandar a llamara a otro en el caso de uso←←←*/
        public bool HaveRelatedPanels(EditablePanel panel, UseCase useCase)
        {
            // Searches every screen of the use case, not only the screen holding the panel; a
            // panel without an entity never matches, so the result is false.
            foreach (Screen scr in useCase.Screens)
            {
                if (panel.Entity != null)
                {
                    foreach (Asistente.Model.Representation.Panel relP in scr.Panels)
                    {
                        // Reference comparison, so the panel does not match itself.
                        if (relP != panel)
                        {
                            if (typeof(EditablePanel).IsAssignableFrom(relP.GetType()))
                            {
                                EditablePanel editablePanel = (EditablePanel)relP;
                                if (editablePanel.Entity != null)
                                {
                                    // Another editable panel is related when its cascade list
                                    // contains this panel's entity or its own entity has the same
                                    // name.
                                    if (editablePanel.UpdatesDeletesCascade.Contains(panel.Entity) || editablePanel.Entity.Name.Equals(panel.Entity.Name))
                                    {
                                        // A related panel that already has a PlainTextOutput
                                        // control does not count; the first related panel without
                                        // one ends the search with true.
                                        if (!haveOutputControls(editablePanel))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks only at the details of the given group, not its master or other screens, and does
        /// not check output controls.
        /// </summary>
        public bool HaveRelatedExitControls(EditablePanel panel, MasterDetail md)
        {
            foreach (Asistente.Model.Representation.Panel relP in md.Details)
            {
                if (relP != panel)
                {
                    if (typeof(EditablePanel).IsAssignableFrom(relP.GetType()))
                    {
                        EditablePanel editablePanel = (EditablePanel)relP;
                        // The name comparison runs only when both panels have an entity; the
                        // cascade check runs first in any case.
                        if ((editablePanel.UpdatesDeletesCascade.Contains(panel.Entity) || (editablePanel.Entity != null && panel.Entity != null && editablePanel.Entity.Name.Equals(panel.Entity.Name))))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /*←←←Determina si el panel contiene algún control de salida←←←*/
        public bool haveOutputControls(EditablePanel panel)
        {
            // Returns true on the first PlainTextOutput control, whatever its Quantity, unlike
            // ConvertPanelsControls, which skips controls with Quantity zero or less.
            foreach (Control c in panel.Controls)
            {
                if (c.ControlPattern == ControlPattern.PlainTextOutput)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
