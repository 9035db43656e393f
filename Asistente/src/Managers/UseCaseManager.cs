/*
 * Builds UseCase models from a pattern and the entities involved. NewUseCase dispatches on
 * UseCasePattern to one builder per pattern. Most builders take a name from the shared Numerator,
 * copy it into Description, add one Screen, and place GUI elements (forms, grids, a filter or a
 * report) bound to the entities, each with a count of controls of one ControlPattern. Complexity
 * and cardinality decide which elements appear, and the TwoPanels layout adds an output grid.
 * Names come from process-wide counters, so the order of calls decides which number each use case
 * gets.
 */
using Asistente.Model.Representation;

namespace Asistente.Managers
{
    public class UseCaseManager
    {
        public static UseCaseManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UseCaseManager();
                return _instance;
            }
        }

        /// <summary>
        /// Set when the type is first used, so Instance normally returns this object without
        /// entering its null branch.
        /// </summary>
        private static UseCaseManager _instance = new UseCaseManager();

        /// <summary>
        /// Shortcut for the commonest shape: no detail entity, Simple complexity, cardinality One
        /// and a single panel. For View this yields one form with five text inputs bound to master.
        /// </summary>
        public UseCase NewUseCase(UseCasePattern pattern, Entity master)
        {
            return NewUseCase( pattern,  master,  null,  UseCaseComplexity.Simple,  UseCaseCardinality.One,  UseCaseLayout.OnePanel);
        }

        public UseCase NewUseCase(UseCasePattern pattern, Entity master, Entity detail, UseCaseComplexity complexity, 
            UseCaseCardinality cardinality, UseCaseLayout layout)
        {
            // New ignores layout. WorkWith, Search, Login, List, Configuration and PasswordChange
            // use only master, so detail, complexity, cardinality and layout are dropped for them.
            // Any pattern without a case throws NotImplementedException.
            switch (pattern)
            {

                case UseCasePattern.WorkWith:
                    return GetWorkWith(master);
                case UseCasePattern.View:
                    return GetView(master, detail, complexity, cardinality, layout);
                case UseCasePattern.New:
                    return GetNew(master, detail, complexity, cardinality);
                case UseCasePattern.LogicDelete:
                    return GetLogicDelete(master, detail, complexity, cardinality, layout);
                case UseCasePattern.PhysicalDelete:
                    return GetPhysicalDelete(master, detail, complexity, cardinality, layout);
                case UseCasePattern.Update:
                    return GetUpdate(master, detail, complexity, cardinality, layout);
                case UseCasePattern.Search:
                    return GetSearch(master);
                case UseCasePattern.Login:
                    return GetLogin(master);
                case UseCasePattern.List:
                    return GetList(master);
                case UseCasePattern.Configuration:
                    return GetConfiguration(master);
                case UseCasePattern.PasswordChange:
                    return GetPasswordChange(master);
                case UseCasePattern.Empty:
                    return GetEmpty();

               default:
                    throw new System.NotImplementedException();
            }

           
        }


        /// <summary>
        /// Applies the same defaults as the short NewUseCase overload to View.
        /// </summary>
        private UseCase GetView(Entity master)
        {
            return GetView(master, null, UseCaseComplexity.Simple, UseCaseCardinality.One, UseCaseLayout.OnePanel);
        }
        /// <summary>
        /// The name is taken before any element is built, so a combination that matches none of the
        /// four branches below still uses up a counter value and gets one screen with no elements.
        /// </summary>
        public UseCase GetView(Entity master, Entity detail, UseCaseComplexity complexity, UseCaseCardinality cardinality, UseCaseLayout layout)
        {
            UseCase useCase = new UseCase {Name = Numerator.Instance.GetName(UseCasePattern.View.ToString()) , Pattern = UseCasePattern.View};
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();

            // The four branches cover Simple/Complex by One/Many. One uses a Form for master and
            // Many uses a Grid, and Complex adds a second Grid for detail, each with five text
            // inputs. Example: Complex and One give a form for master, then a grid for detail.
            if (complexity == UseCaseComplexity.Simple && cardinality == UseCaseCardinality.One)
            {
                Form f = s.NewForm();
                f.Entity = master;
                f.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Simple && cardinality == UseCaseCardinality.Many)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Complex && cardinality == UseCaseCardinality.One)
            {
                Form f = s.NewForm();
                f.Entity = master;
                f.NewControl(ControlPattern.PlainTextInput, 5);
                // Only the Complex branches read detail, so callers choosing Simple may pass null
                // for it.
                Grid g = s.NewGrid();
                g.Entity = detail;
                g.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Complex && cardinality == UseCaseCardinality.Many)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextInput, 5);
                Grid g2 = s.NewGrid();
                g2.Entity = detail;
                g2.NewControl(ControlPattern.PlainTextInput, 5);
            }
            // Runs after the main branch and appends one more grid for master with a single output
            // control. Example: Complex, Many and TwoPanels give three grids in order: master with
            // five inputs, detail with five inputs, then master with one output.
            if (layout == UseCaseLayout.TwoPanels)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextOutput, 1);
            }
            return useCase;
        }

        private UseCase GetEmpty()
        {
            // Empty use cases get a numbered name but no Description and no screen.
            UseCase useCase = new UseCase {   Pattern = UseCasePattern.Empty, Name = Numerator.Instance.GetName(UseCasePattern.Empty.ToString())};
            return useCase;
            
        }

        /// <summary>
        /// Shared body for both delete patterns. It builds the same elements as GetView from the
        /// name the caller supplies and leaves Pattern unset, so each caller must assign it
        /// afterward.
        /// </summary>
        private UseCase GetDelete(Entity master, string name, Entity detail, UseCaseComplexity complexity, UseCaseCardinality cardinality, UseCaseLayout layout)
        {
            // The name comes from the caller, so LogicDelete and PhysicalDelete each keep their
            // own counter.
            UseCase useCase = new UseCase { Name = name, Description = name };
            Screen s = useCase.NewScreen();

            if (complexity == UseCaseComplexity.Simple && cardinality == UseCaseCardinality.One)
            {
                Form f = s.NewForm();
                f.Entity = master;
                f.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Simple && cardinality == UseCaseCardinality.Many)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Complex && cardinality == UseCaseCardinality.One)
            {
                Form f = s.NewForm();
                f.Entity = master;
                f.NewControl(ControlPattern.PlainTextInput, 5);
                Grid g = s.NewGrid();
                g.Entity = detail;
                g.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Complex && cardinality == UseCaseCardinality.Many)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextInput, 5);
                Grid g2 = s.NewGrid();
                g2.Entity = detail;
                g2.NewControl(ControlPattern.PlainTextInput, 5);
            }
            if (layout == UseCaseLayout.TwoPanels)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextOutput, 1);
            }
            return useCase;
        }
        private UseCase GetLogicDelete(Entity master, Entity detail, UseCaseComplexity complexity, UseCaseCardinality cardinality, UseCaseLayout layout)
        {
            // The name is drawn from the LogicDelete counter before building, so the first such
            // use case is LogicDelete1 regardless of how many physical deletes exist.
            UseCase useCase = GetDelete(master, Numerator.Instance.GetName(UseCasePattern.LogicDelete.ToString()), detail, complexity, cardinality, layout);
            // GetDelete does not set Pattern, so without this line the use case would not carry
            // LogicDelete.
            useCase.Pattern = UseCasePattern.LogicDelete;
            return useCase;
        }


        private UseCase GetPhysicalDelete(Entity master, Entity detail, UseCaseComplexity complexity, UseCaseCardinality cardinality, UseCaseLayout layout)
        {
            UseCase useCase = GetDelete(master, Numerator.Instance.GetName(UseCasePattern.PhysicalDelete.ToString()), detail , complexity, cardinality, layout);
            // As with the logic delete, the pattern must be set here because GetDelete leaves it
            // out.
            useCase.Pattern = UseCasePattern.PhysicalDelete;
            return useCase;
  
        }

        public UseCase GetLogin(Entity entity)
        {
            // Login is one form bound to entity with two text inputs and one checkbox; no
            // complexity or layout applies.
            UseCase useCase = new UseCase { Pattern = UseCasePattern.Login, Name = Numerator.Instance.GetName(UseCasePattern.Login.ToString()) };
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();
            Form mainGuiElement = s.NewForm();
            mainGuiElement.Entity = entity;
            mainGuiElement.NewControl(ControlPattern.PlainTextInput, 2);
            mainGuiElement.NewControl(ControlPattern.CheckBox, 1);
            return useCase;
        }

        public UseCase GetPasswordChange(Entity entity)
        {
            // Password change is one form with five text inputs bound to entity.
            UseCase useCase = new UseCase { Pattern = UseCasePattern.PasswordChange, Name = Numerator.Instance.GetName(UseCasePattern.PasswordChange.ToString()) };
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();
            Form mainGuiElement = s.NewForm();
            mainGuiElement.Entity = entity;
            mainGuiElement.NewControl(ControlPattern.PlainTextInput, 5);
            return useCase;
        }

        public UseCase GetWorkWith(Entity master)
        {
            // Work-with is one grid of five text inputs for master, with no detail or layout
            // options.
            UseCase useCase = new UseCase{Pattern = UseCasePattern.WorkWith, Name = Numerator.Instance.GetName(UseCasePattern.WorkWith.ToString())};
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();
            Grid mainGuiElement = s.NewGrid();
            mainGuiElement.Entity = master;
            mainGuiElement.NewControl(ControlPattern.PlainTextInput, 5);
            return useCase;
        }

        /// <summary>
        /// Convenience overload: Simple and One give a single form for master, so detail can be
        /// null.
        /// </summary>
        public UseCase GetNew(Entity master)
        {
            return GetNew(master, null, UseCaseComplexity.Simple, UseCaseCardinality.One);
        }
        public UseCase GetNew(Entity master, Entity detail, UseCaseComplexity complexity, UseCaseCardinality cardinality)
        {
            UseCase useCase = new UseCase {Pattern = UseCasePattern.New, Name = Numerator.Instance.GetName(UseCasePattern.New.ToString())};
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();
            // Uses the same four complexity/cardinality branches as GetView, but there is no
            // layout parameter, so New never adds the extra output grid.
            if (complexity == UseCaseComplexity.Simple && cardinality == UseCaseCardinality.One)
            {
                Form f = s.NewForm();
                f.Entity = master;
                f.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Simple && cardinality == UseCaseCardinality.Many)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Complex && cardinality == UseCaseCardinality.One)
            {
                Form f = s.NewForm();
                f.Entity = master;
                f.NewControl(ControlPattern.PlainTextInput, 5);
                Grid g = s.NewGrid();
                g.Entity = detail;
                g.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Complex && cardinality == UseCaseCardinality.Many)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextInput, 5);
                Grid g2 = s.NewGrid();
                g2.Entity = detail;
                g2.NewControl(ControlPattern.PlainTextInput, 5);
            }
            return useCase;
        }
        
        /// <summary>
        /// Defaults match the short NewUseCase overload: one form of five inputs for master.
        /// </summary>
        public UseCase GetUpdate(Entity master)
        {
            return GetUpdate(master, null, UseCaseComplexity.Simple, UseCaseCardinality.One, UseCaseLayout.OnePanel);
        }
        public UseCase GetUpdate(Entity master, Entity detail, UseCaseComplexity complexity, UseCaseCardinality cardinality, UseCaseLayout layout)
        {
            UseCase useCase = new UseCase {Name = Numerator.Instance.GetName(UseCasePattern.Update.ToString()), Pattern = UseCasePattern.Update};
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();
            // The element layout matches GetView and GetDelete branch for branch; a change to one
            // of these builders is not carried over to the others.
            if (complexity == UseCaseComplexity.Simple && cardinality == UseCaseCardinality.One)
            {
                Form f = s.NewForm();
                f.Entity = master;
                f.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Simple && cardinality == UseCaseCardinality.Many)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Complex && cardinality == UseCaseCardinality.One)
            {
                Form f = s.NewForm();
                f.Entity = master;
                f.NewControl(ControlPattern.PlainTextInput, 5);
                Grid g = s.NewGrid();
                g.Entity = detail;
                g.NewControl(ControlPattern.PlainTextInput, 5);
            }
            else if (complexity == UseCaseComplexity.Complex && cardinality == UseCaseCardinality.Many)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextInput, 5);
                Grid g2 = s.NewGrid();
                g2.Entity = detail;
                g2.NewControl(ControlPattern.PlainTextInput, 5);
            }
            // Adds the same trailing output grid as GetView when two panels are requested.
            if (layout == UseCaseLayout.TwoPanels)
            {
                Grid g = s.NewGrid();
                g.Entity = master;
                g.NewControl(ControlPattern.PlainTextOutput, 1);
            }
            return useCase;
        }
        public UseCase GetSearch(Entity entity)
        {
            // Search binds a filter and a grid to the same entity, with the filter added to the
            // screen first. The filter gets three text inputs and the grid five text outputs.
            UseCase useCase = new UseCase{Name = Numerator.Instance.GetName(UseCasePattern.Search.ToString()), Pattern = UseCasePattern.Search};
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();
            Filter f = s.NewFilter();
            f.Entity = entity;
            Grid g = s.NewGrid();
            g.Entity = entity;
            f.NewControl(Model.Representation.ControlPattern.PlainTextInput, 3);
            g.NewControl(Model.Representation.ControlPattern.PlainTextOutput, 5);
            return useCase;
        }

        public UseCase GetList(Entity entity)
        {
            UseCase useCase = new UseCase{Pattern = UseCasePattern.List, Name = Numerator.Instance.GetName(UseCasePattern.List.ToString())};
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();
            // List uses a Report instead of a form or grid, and binds the entity through DataGroup
            // rather than Entity.
            Report r = s.NewReport();
            r.DataGroup = entity;
            r.NewControl(ControlPattern.PlainTextOutput, 5);
            return useCase;
        }

        public UseCase GetConfiguration(Entity entity)
        {
            // Configuration places seven controls on one form: two text inputs, two checkboxes,
            // and one each of radio button, slider and small multiple selector.
            UseCase useCase = new UseCase{Pattern = UseCasePattern.Configuration, Name = Numerator.Instance.GetName(UseCasePattern.Configuration.ToString())};
            useCase.Description = useCase.Name;
            Screen s = useCase.NewScreen();
            Form mainGuiElement = s.NewForm();
            mainGuiElement.Entity = entity;
            mainGuiElement.NewControl(ControlPattern.PlainTextInput, 2);
            mainGuiElement.NewControl(ControlPattern.CheckBox, 2);
            mainGuiElement.NewControl(ControlPattern.RadioButton, 1);
            mainGuiElement.NewControl(ControlPattern.SlideControl, 1);
            mainGuiElement.NewControl(ControlPattern.SmallSetMultipleSelector, 1);
            return useCase;
        }
    }
}
