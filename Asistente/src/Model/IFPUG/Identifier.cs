/*
 * Maps model objects to IFPUG function types. An Entity becomes Ilf or Eif by its IsMaintained
 * flag, and a UseCase is sorted by its pattern. WorkWith, View, Search and List give Eo or Eq
 * depending on calculated fields, and the other listed patterns give a fixed Ei or Eq. The
 * exception is Empty, which IdentifyEmpty decides from the panels on the screens and in their
 * master-detail groups. Panels are matched by exact runtime type and controls by ControlPattern,
 * and each check stops at its first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Asistente.Model.Representation;

namespace Asistente.Model.IFPUG
{
    public class Identifier
    {
        /// <summary>
        /// The instance is created eagerly, so the null branch in Instance is only a fallback. The
        /// class holds no other state, so every caller gets the same behavior from it.
        /// </summary>
        private static Identifier _instance = new Identifier();

        public static Identifier Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new Identifier();
                return _instance;
            }
        }

        public DataFunctionType Identify(Entity entity)
        {
            if (entity.IsMaintained) return DataFunctionType.Ilf;
            return DataFunctionType.Eif;
        }

        public TransactionalFunctionType Identify(UseCase useCase)
        {
            switch (useCase.Pattern)
            {
                case UseCasePattern.WorkWith:
                    // This check looks only at panels placed directly on screens. Panels inside a
                    // MasterDetail do not count here, unlike in IdentifyEmpty.
                    if (HasCalculatedFields(useCase))
                        return TransactionalFunctionType.Eo;
                    return TransactionalFunctionType.Eq;

                case UseCasePattern.New:
                    return TransactionalFunctionType.Ei;

                case UseCasePattern.View:
                    if (HasCalculatedFields(useCase))
                        return TransactionalFunctionType.Eo;
                    return TransactionalFunctionType.Eq;
                case UseCasePattern.LogicDelete:
                    return TransactionalFunctionType.Ei;

                case UseCasePattern.PhysicalDelete:
                    return TransactionalFunctionType.Ei;

                case UseCasePattern.Update:
                    return TransactionalFunctionType.Ei;

                case UseCasePattern.Search:
                    if (HasCalculatedFields(useCase))
                        return TransactionalFunctionType.Eo;
                    return TransactionalFunctionType.Eq;

                case UseCasePattern.Login:
                    return TransactionalFunctionType.Eq;


                case UseCasePattern.List:
                    if (HasCalculatedFields(useCase))
                        return TransactionalFunctionType.Eo;
                    return TransactionalFunctionType.Eq;

                case UseCasePattern.Configuration:
                    return TransactionalFunctionType.Ei;

                case UseCasePattern.Empty:
                    return IdentifyEmpty(useCase);

                case UseCasePattern.PasswordChange:
                    return TransactionalFunctionType.Ei;
                // Any pattern value not listed above reaches this branch and throws.
                default:
                    throw new ArgumentOutOfRangeException("useCase");
            }

        }

        /// <summary>
        /// The Eo checks run first, so a screen with both a calculated-field Form and a plain Form
        /// gives Eo. Ei needs a Form or Grid without a calculated field and no Form or Grid whose
        /// controls are all PlainTextOutput. For example, a lone Form with one PlainTextOutput
        /// control gives Eq. Everything else, including a use case with no screens, also gives Eq.
        /// </summary>
        private TransactionalFunctionType IdentifyEmpty(UseCase useCase)
        {
            if (HasAtLeastOneFormOrGridWithCalculatedField(useCase) || 
                HasAtLeastOneReportOrFilterWithCalculatedField(useCase) || 
                HasAtLeastOneGraphPanel(useCase))
                return TransactionalFunctionType.Eo;

            // The plain-text check reads only screen panels, while the without-calculated-field
            // check also walks master-detail panels. So a plain-text Form that sits only inside a
            // MasterDetail still allows Ei.
            if (HasAtLeastOneFormOrGridWithoutCalculatedField(useCase) && !HasAtLeastOneFormOrGridWithAllPlainTextOutput(useCase))
                return TransactionalFunctionType.Ei;
            
            return TransactionalFunctionType.Eq;
        }

        private bool HasAtLeastOneFormOrGridWithAllPlainTextOutput(UseCase useCase)
        {
            // The SelectMany pairs each panel with its screen and then keeps only the panel, which
            // yields a flat list of screen panels. Because types are compared exactly, a subclass
            // of Form or Grid is skipped.
            return
                useCase.Screens.SelectMany(
                    screen => screen.Panels,
                    (screen, panel) => new { screen, panel })
                    .Where(e => e.panel.GetType() == typeof(Form) || e.panel.GetType() == typeof(Grid))
                    .Select(e => e.panel)
                    .Any(panel => HasOnlyPlainTextOutput(panel));
        }

        private bool HasOnlyPlainTextOutput(Panel panel)
        {
            // All returns true for an empty Controls collection, so a panel with no controls
            // counts as all plain-text output.
            return panel.Controls.All(control => control.ControlPattern == ControlPattern.PlainTextOutput);
        }

        private bool HasAtLeastOneGraphPanel(UseCase useCase)
        {
            // Only screen panels whose exact type is Graph count here; master-detail panels are
            // not examined.
            return useCase.Screens.SelectMany(screen => screen.Panels).Any(panel => panel.GetType() == typeof(Graph));
        }

        private bool HasCalculatedFields(UseCase useCase)
        {
            return useCase.Screens.SelectMany(screen => screen.Panels).Any(panel => HasCalculatedFields(panel));
        }

        /// <summary>
        /// Returns true at the first Form or Grid, whether on a screen, as a master or as a detail,
        /// that lacks a calculated field. Other panel types are ignored.
        /// </summary>
        private bool HasAtLeastOneFormOrGridWithoutCalculatedField(UseCase useCase)
        {
            foreach (Screen screen in useCase.Screens)
            {
                if (screen.Panels.Where(panel => panel.GetType() == typeof(Form) || panel.GetType() == typeof(Grid)
                                    ).Any(panel => !HasCalculatedFields(panel)))
                    return true;

                foreach (MasterDetail masterDetail in screen.MasterDetails)
                {
                    // A null Master is skipped. The nested ifs return only for a Form or Grid
                    // master with no calculated field; otherwise the details are checked next.
                    if(masterDetail.Master != null && (masterDetail.Master.GetType() == typeof(Form) || masterDetail.Master.GetType() == typeof(Grid)))
                    if(!HasCalculatedFields(masterDetail.Master))
                        return true;

                    if (masterDetail.Details.Where(
                            detail => detail.GetType() == typeof(Form) || detail.GetType() == typeof(Grid)).Any(
                                detail => !HasCalculatedFields(detail)))
                        return true;
                }
            }
             
            return false;
        }

        private static bool HasCalculatedFields(Panel panel)
        {
            // Quantity is ignored here, so a single CalculatedField control of any quantity makes
            // the panel count.
            return panel.Controls.Any(control => control.ControlPattern == ControlPattern.CalculatedField);
        }

        /// <summary>
        /// This is the same walk as the Form-or-Grid version, but it matches Report and Filter
        /// panels that hold a calculated field.
        /// </summary>
        private bool HasAtLeastOneReportOrFilterWithCalculatedField(UseCase useCase)
        {            
            foreach(Screen screen in useCase.Screens)
            {

                if (screen.Panels.Where(panel => panel.GetType() == typeof(Report) || panel.GetType() == typeof(Filter)
                                    ).Any(panel => HasCalculatedFields(panel)))
                    return true;

                foreach (MasterDetail masterDetail in screen.MasterDetails)
                {
                    if (masterDetail.Master != null && (masterDetail.Master.GetType() == typeof(Report) || masterDetail.Master.GetType() == typeof(Filter)))
                        if(HasCalculatedFields(masterDetail.Master))
                            return true;


                    if (masterDetail.Details.Where(
                            detail => detail.GetType() == typeof(Report) || detail.GetType() == typeof(Filter)).Any(
                                detail => HasCalculatedFields(detail)))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks screen panels first, then each MasterDetail's master and details, and returns
        /// true at the first Form or Grid holding a calculated field.
        /// </summary>
        private bool HasAtLeastOneFormOrGridWithCalculatedField(UseCase useCase)
        {   
            foreach(Screen screen in useCase.Screens)
            {
                if (screen.Panels.Where(panel => panel.GetType() == typeof(Form) || panel.GetType() == typeof(Grid)
                                    ).Any(panel => HasCalculatedFields(panel)))
                    return true;               

                foreach (MasterDetail masterDetail in screen.MasterDetails)
                {
                    if (masterDetail.Master != null && (masterDetail.Master.GetType() == typeof(Form) || masterDetail.Master.GetType() == typeof(Grid)))
                        if(HasCalculatedFields(masterDetail.Master))
                            return true;
                    
                    
                    if (masterDetail.Details.Where(
                            detail => detail.GetType() == typeof(Form) || detail.GetType() == typeof(Grid)).Any(
                                detail => HasCalculatedFields(detail)))
                        return true;
                }
            }

            return false;
        }
    }
}
