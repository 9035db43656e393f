/*
 * Holds the editor state that the UI binds to: the Application being edited, the current
 * selections, a running clock, and the last computed IFPUG and COSMIC representations. Most
 * property setters raise PropertyChanged with their own name. A one-second System.Timers.Timer
 * drives AddSecond, which builds up hours, minutes and seconds. The clock is copied into App
 * before conversions and the dialog export, and copied back from App after an import. The New,
 * Delete and Change methods pass work to App or to the selected screen, panel or master-detail,
 * and most of them update the matching selection.
 */
using Asistente.Model;
using Asistente.Model.General;
using Asistente.Model.Representation;
using Asistente.Serialization;
using System;
using System.Collections.Generic;
using System.Timers;

namespace Asistente
{
    public class ViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Ticks the clock. PlayPause starts and stops it, and the counters are never reset by it.
        /// </summary>
        Timer time;
        public Timer Time
        {
            get { return time; }
            set { time = value; NotifyPropertyChanged("Time"); }
        }

        int seconds;
        public int Seconds
        {
            get { return seconds; }
            set { seconds = value; NotifyPropertyChanged("Seconds"); }
        }

        int minutes;
        public int Minutes
        {
            get { return minutes; }
            set { minutes = value; NotifyPropertyChanged("Minutes"); }
        }

        int hour;
        public int Hour
        {
            get { return hour; }
            set { hour = value; NotifyPropertyChanged("Hour"); }
        }

        bool playing;
        public bool Playing
        {
            get { return playing; }
            // Raises no change notification. Only PlayPause reads it.
            set { playing = value; }
        }

        /// <summary>
        /// Public field beside the property, so assigning the field directly skips the "App"
        /// notification.
        /// </summary>
        public Application app;
        public Application App
        {
            get { return app; }
            set { app = value; NotifyPropertyChanged("App"); }
        }

        UseCase selectedUseCase;
        public UseCase SelectedUseCase
        {
            get { return selectedUseCase; }
            set { selectedUseCase = value; NotifyPropertyChanged("SelectedUseCase"); }
        }

        Screen selectedScreen;
        public Screen SelectedScreen
        {
            get { return selectedScreen; }
            set { selectedScreen = value; NotifyPropertyChanged("SelectedScreen"); }
        }

        EditablePanel selectedEditablePanel;
        public EditablePanel SelectedEditablePanel
        {
            get { return selectedEditablePanel; }
            set { selectedEditablePanel = value; NotifyPropertyChanged("SelectedEditablePanel"); }
        }

        ReadOnlyPanel selectedReadOnlyPanel;
        public ReadOnlyPanel SelectedReadOnlyPanel
        {
            get { return selectedReadOnlyPanel; }
            set { selectedReadOnlyPanel = value; NotifyPropertyChanged("SelectedReadOnlyPanel"); }
        }

        Graph selectedGraph;
        public Graph SelectedGraph
        {
            get { return selectedGraph; }
            set { selectedGraph = value; NotifyPropertyChanged("SelectedGraph"); }
        }

        Entity selectedEntity;
        public Entity SelectedEntity
        {
            get { return selectedEntity; }
            set { selectedEntity = value; NotifyPropertyChanged("SelectedEntity"); }
        }

        MasterDetail selectedMasterDetail;
        public MasterDetail SelectedMasterDetail
        {
            get { return selectedMasterDetail; }
            set { selectedMasterDetail = value; NotifyPropertyChanged("SelectedMasterDetail"); }
        }

        Control selectedControl;
        public Control SelectedControl
        {
            get { return selectedControl; }
            set { selectedControl = value; NotifyPropertyChanged("SelectedControl"); }
        }

        bool tabHeaderVisible;
        public bool TabHeaderVisible
        {
            get { return tabHeaderVisible; }
            set { tabHeaderVisible = value; NotifyPropertyChanged("TabHeaderVisible"); }
        }

        /// <summary>
        /// Public field beside the property. It is set by UpdateIfpug and read by
        /// ExportHtmlIfpugResult.
        /// </summary>
        public IMeasurable ifpugRepresentation;
        public IMeasurable IfpugRepresentation
        {
            get { return ifpugRepresentation; }
            set { ifpugRepresentation = value; NotifyPropertyChanged("IfpugRepresentation"); }
        }

        /// <summary>
        /// Unlike IfpugRepresentation, its setter raises no change notification. It is set by
        /// UpdateCosmic and read by ExportCosmicSummary.
        /// </summary>
        IMeasurable cosmicRepresentation;
        public IMeasurable CosmicRepresentation
        {
            get { return cosmicRepresentation; }
            set { cosmicRepresentation = value; }
        }

        UseCasePattern useCasePattern;
        public UseCasePattern UseCasePattern
        {
            get { return useCasePattern; }
            set { useCasePattern = value; NotifyPropertyChanged("UseCasePattern"); }
        }

        bool selectedUseCasePattern;
        public bool SelectedUseCasePattern
        {
            get { return selectedUseCasePattern; }
            set { selectedUseCasePattern = value; NotifyPropertyChanged("SelectedUseCasePattern"); }
        }

        UseCaseLayoutCombinations useCaseLayoutCombination;
        public UseCaseLayoutCombinations UseCaseLayoutCombination
        {
            get { return useCaseLayoutCombination; }
            set { useCaseLayoutCombination = value; NotifyPropertyChanged("UseCaseLayoutCombination"); }
        }

        bool selectedUseCaseLayout;
        public bool SelectedUseCaseLayout
        {
            get { return selectedUseCaseLayout; }
            set { selectedUseCaseLayout = value; NotifyPropertyChanged("SelectedUseCaseLayout"); }
        }

        string typeOfPanel;
        public string TypeOfPanel
        {
            get { return typeOfPanel; }
            set { typeOfPanel = value; NotifyPropertyChanged("TypeOfPanel"); }
        }
        
        /// <summary>
        /// Starts with an empty Application and a running clock at 0:00:00.
        /// </summary>
        public ViewModel()
        {
            App = new Application();
            
            // Elapsed repeats every 1000 ms. System.Timers.Timer raises it on a thread-pool
            // thread, so AddSecond and the notifications it raises run off the thread that built
            // the view model.
            Time = new Timer(1000.0);
            Time.Enabled = true;
            Time.Start();
            Time.Elapsed += AddSecond;
            // Set true because the timer is already running, so the first PlayPause call pauses
            // it.
            Playing = true;
            Hour = 0;
            Minutes = 0;
            Seconds = 0;
            
        }

        /// <summary>
        /// Seconds carry into minutes before minutes carry into hours, so 0:59:59 ticks to 1:00:00.
        /// </summary>
        public void AddSecond(object sender, EventArgs e)
        {
            Seconds += 1;
            if (Seconds >= 60)
            {
                // Integer division also handles counters already above the limit, for example ones
                // loaded by Import. Seconds at 125 becomes 126 after the increment, so addMinutes
                // is 2 and Seconds ends at 6.
                int addMinutes = Seconds / 60;
                Minutes += addMinutes;
                Seconds -= (addMinutes * 60);
            }
            if (Minutes >= 60)
            {
                int addHours = Minutes / 60;
                Hour += addHours;
                Minutes -= (addHours * 60);
            }
        }

        /// <summary>
        /// Pausing stops the ticks but keeps the hour, minute and second counts, so resuming
        /// continues from the same time.
        /// </summary>
        public void PlayPause()
        {
            Playing = !Playing;
            if (Playing)
            {
                Time.Start();
            }
            else
            {
                time.Stop();
            }
        }

        /// <summary>
        /// Copies the clock into App, converts App to an IFPUG model, keeps that model for export
        /// and stores its measured size on App.
        /// </summary>
        public void UpdateIfpug()
        {
            UpdateAppTime();
            IfpugRepresentation = App.ConvertToIfpugModel();
            this.App.IfpugSize = IfpugRepresentation.Measure();
            // IfpugSize is set on the existing App object rather than through the App setter, so
            // "App" is raised here explicitly to refresh bindings.
            NotifyPropertyChanged("App");
        }

        /// <summary>
        /// Same sequence as UpdateIfpug, but for the COSMIC model and App.CosmicSize.
        /// </summary>
        public void UpdateCosmic()
        {
            UpdateAppTime();
            CosmicRepresentation = App.ConvertToCosmicModel();
            this.App.CosmicSize = CosmicRepresentation.Measure();
            NotifyPropertyChanged("App");
        }

        /// <summary>
        /// Copies the clock into App, then recomputes both sizes. Each update copies the clock
        /// again, so the time is copied three times in all.
        /// </summary>
        public void Update()
        {
            UpdateAppTime();
            UpdateIfpug();
            UpdateCosmic();
        }

        /// <summary>
        /// Pushes the view model's clock into App so that conversions and saved files carry the
        /// elapsed time.
        /// </summary>
        public void UpdateAppTime()
        {
            this.App.Seconds = Seconds;
            this.App.Minutes = Minutes;
            this.App.Hours = this.Hour;
        }

        /// <summary>
        /// The reverse of UpdateAppTime. It goes through the property setters, so each counter
        /// raises its own notification.
        /// </summary>
        private void UpdateViewModelTime()
        {
            Seconds = this.App.Seconds;
            Minutes = this.App.Minutes;
            Hour = this.App.Hours;
        }

        /// <summary>
        /// If the dialog is cancelled or the file can't be read, App and the clock are kept.
        /// </summary>
        internal void Import()
        {
            string path = Serializer.Instance.OpenFileDialog();
            if (path != null)
            {
                // Only a non-null result replaces App. The clock is then taken from the loaded
                // application, and its counters can exceed 59 until the next tick carries them.
                Application loaded = Serializer.Instance.Deserialize(path);
                if (loaded != null)
                {
                    this.App = loaded;
                    UpdateViewModelTime();
                }
            }
        }

        /// <summary>
        /// The cast expects IfpugRepresentation to hold an IfpugModel, which UpdateIfpug stores.
        /// Run UpdateIfpug first.
        /// </summary>
        internal void ExportHtmlIfpugResult()
        {
            string path = Serializer.Instance.SaveHtmlDialog();
            if (path != null)
            {
                Serializer.Instance.SaveHTML((IfpugRepresentation as Model.IFPUG.IfpugModel).ToHtml(),path);
            }
        }

        /// <summary>
        /// The cast expects CosmicRepresentation to hold a CosmicModel, which UpdateCosmic stores.
        /// Run UpdateCosmic first.
        /// </summary>
        internal void ExportCosmicSummary()
        {
            string path = Serializer.Instance.SaveHtmlDialog();
            if (path != null)
            {
                Serializer.Instance.SaveHTML((CosmicRepresentation as Model.COSMIC.CosmicModel).ToHtml(), path);
            }
        }

        /// <summary>
        /// The clock is copied into App before the dialog opens, so the saved file holds the time
        /// elapsed so far. A null path from a cancelled dialog saves nothing.
        /// </summary>
        internal void Export()
        {
            UpdateAppTime();
            string path = Serializer.Instance.SaveFileDialog();
            if (path != null)
            {
                Serializer.Instance.Serialize(this.App, path);
            }
        }

        /// <summary>
        /// Unlike the dialog overload, this one does not copy the clock into App first, so the file
        /// holds whatever time App last stored.
        /// </summary>
        internal void Export(string fileName)
        {
            if (fileName != null)
            {
                Serializer.Instance.Serialize(this.App, fileName);
            }
        }

        /// <summary>
        /// Replaces only the application. The clock, the selections and both stored representations
        /// are left as they were.
        /// </summary>
        internal void Reset()
        {
            this.App = new Application();
            NotifyPropertyChanged("App");
        }

        internal void NewEntity()
        {
            this.SelectedEntity = this.App.NewEntity();
        }

        /// <summary>
        /// SelectedUseCase must be set. The new screen becomes the selected one.
        /// </summary>
        internal void NewScreen()
        {
            this.SelectedScreen = this.SelectedUseCase.NewScreen();
        }

        /// <summary>
        /// Type names must match exactly, including case. Filter, Form and Grid set the editable
        /// selection, Graph and Report set the read-only one, and a Graph is the selected graph too.
        /// An unknown name creates nothing but still raises "App". SelectedScreen must be set.
        /// </summary>
        internal void NewPanel(string type)
        {
            if (type.Equals("Filter")) this.SelectedEditablePanel = this.SelectedScreen.NewFilter();
            if (type.Equals("Form")) this.SelectedEditablePanel = this.SelectedScreen.NewForm();
            if (type.Equals("Graph")) this.SelectedReadOnlyPanel = this.SelectedGraph = this.SelectedScreen.NewGraph();
            if (type.Equals("Report")) this.SelectedReadOnlyPanel = this.SelectedScreen.NewReport();
            if (type.Equals("Grid")) this.SelectedEditablePanel = this.SelectedScreen.NewGrid();
            NotifyPropertyChanged("App");
        }

        /// <summary>
        /// Splits one layout combination into separate complexity, cardinality and layout values
        /// for App.NewUseCase. The default combination gives Simple, One and OnePanel.
        /// </summary>
        internal void NewUseCase(Entity entity, UseCasePattern useCasePattern, UseCaseLayoutCombinations useCaseLayoutCombinations=UseCaseLayoutCombinations.SimpleOneOnePanel)
        {
            UseCaseComplexity complexity = UseCaseComplexity.Simple;
            UseCaseLayout layout = UseCaseLayout.OnePanel;
            UseCaseCardinality cardinality = UseCaseCardinality.One;

            // Example: ComplexManyTwoPanel gives Complex, Many and TwoPanels. Any value not listed
            // keeps the Simple, One and OnePanel defaults set above.
            switch (useCaseLayoutCombinations)
            {
                case UseCaseLayoutCombinations.ComplexManyOnePanel:
                    complexity = UseCaseComplexity.Complex;
                    cardinality = UseCaseCardinality.Many;
                    layout = UseCaseLayout.OnePanel;
                    break;
                case UseCaseLayoutCombinations.ComplexManyTwoPanel:
                    complexity = UseCaseComplexity.Complex;
                    cardinality = UseCaseCardinality.Many;
                    layout = UseCaseLayout.TwoPanels;
                    break;
                case UseCaseLayoutCombinations.ComplexOneOnePanel:
                    complexity = UseCaseComplexity.Complex;
                    cardinality = UseCaseCardinality.One;
                    layout = UseCaseLayout.OnePanel;
                    break;
                case UseCaseLayoutCombinations.ComplexOneTwoPanel:
                    complexity = UseCaseComplexity.Complex;
                    cardinality = UseCaseCardinality.One;
                    layout = UseCaseLayout.TwoPanels;
                    break;
                case UseCaseLayoutCombinations.SimpleManyOnePanel:
                    complexity = UseCaseComplexity.Simple;
                    cardinality = UseCaseCardinality.Many;
                    layout = UseCaseLayout.OnePanel;
                    break;
                case UseCaseLayoutCombinations.SimpleManyTwoPanel:
                    complexity = UseCaseComplexity.Simple;
                    cardinality = UseCaseCardinality.Many;
                    layout = UseCaseLayout.TwoPanels;
                    break;
                case UseCaseLayoutCombinations.SimpleOneOnePanel:
                    complexity = UseCaseComplexity.Simple;
                    cardinality = UseCaseCardinality.One;
                    layout = UseCaseLayout.OnePanel;
                    break;
                case UseCaseLayoutCombinations.SimpleOneTwoPanel:
                    complexity = UseCaseComplexity.Simple;
                    cardinality = UseCaseCardinality.One;
                    layout = UseCaseLayout.TwoPanels;
                    break;
            }

            // Named arguments pass each of the three values to its matching parameter. The new use
            // case becomes the selected one.
            this.SelectedUseCase = this.App.NewUseCase(useCasePattern, entity, complexity:complexity, cardinality:cardinality, layout:layout);
        }


        /// <summary>
        /// Adds to the selected panel without changing SelectedControl.
        /// </summary>
        internal void NewControlReadOnlyPanel()
        {
            this.SelectedReadOnlyPanel.NewControl();
        }

        internal void NewControlEditablePanel()
        {
            this.SelectedEditablePanel.NewControl();
        }

        internal void NewUseCaseAction(UseCase useCase)
        {
            this.SelectedScreen.NewUseCaseAction(useCase);
        }

        internal void NewAction()
        {
            this.SelectedScreen.NewAction();
        }

        /// <summary>
        /// SelectedScreen must be set. The new master-detail becomes the selected one, ready for
        /// NewMaster and NewDetail.
        /// </summary>
        internal void NewMasterDetail()
        {
            this.SelectedMasterDetail = this.SelectedScreen.NewMasterDetail();
        }

        /// <summary>
        /// Works like NewPanel but only accepts Filter, Form and Grid, matched exactly. Any other
        /// name does nothing, and no "App" notification is raised.
        /// </summary>
        internal void NewMaster(string type)
        {
            if (type.Equals("Filter")) this.SelectedEditablePanel = this.SelectedMasterDetail.NewMasterFilter();
            if (type.Equals("Form")) this.SelectedEditablePanel = this.SelectedMasterDetail.NewMasterForm();
            if (type.Equals("Grid")) this.SelectedEditablePanel = this.SelectedMasterDetail.NewMasterGrid();
        }

        /// <summary>
        /// Same matching as NewMaster, but it adds a detail panel to the selected master-detail.
        /// </summary>
        internal void NewDetail(string type)
        {
            if (type.Equals("Filter")) this.SelectedEditablePanel = this.SelectedMasterDetail.NewDetailFilter();
            if (type.Equals("Form")) this.SelectedEditablePanel = this.SelectedMasterDetail.NewDetailForm();
            if (type.Equals("Grid")) this.SelectedEditablePanel = this.SelectedMasterDetail.NewDetailGrid();
        }

        /// <summary>
        /// The Delete methods do not clear the matching selection, so it still refers to the
        /// removed item.
        /// </summary>
        internal void DeleteEditablePanel()
        {
            this.App.DeletePanel(SelectedEditablePanel);
        }

        internal void DeleteReadOnlyPanel()
        {
            this.App.DeletePanel(SelectedReadOnlyPanel);
        }

        internal void DeleteScreen()
        {
            this.App.DeleteScreen(SelectedScreen);
        }

        /// <summary>
        /// Removes straight from App.UseCases rather than through an App method like the other
        /// deletions.
        /// </summary>
        internal void DeleteUseCase()
        {
            this.App.UseCases.Remove(SelectedUseCase);
        }

        internal void DeleteMasterDetail()
        {
            this.SelectedScreen.DeleteMasterDetail(SelectedMasterDetail);
        }

        /// <summary>
        /// Only unbinds the entity from the selected editable panel. The entity itself stays in
        /// App.
        /// </summary>
        internal void DeleteSelectedEntity()
        {
            this.SelectedEditablePanel.Entity = null;
        }

        /// <summary>
        /// Does not check CanRemoveEntity itself. Callers decide whether to call that first.
        /// </summary>
        internal void DeleteEntity()
        {
            this.App.DeleteEntity(SelectedEntity);
        }

        internal void ChangeUseCase(UseCase uc, UseCasePattern useCasePattern)
        {
            this.App.ChangeUseCasePattern(uc, useCasePattern);
        }

        internal void CloneUseCase()
        {
            this.App.CloneUseCase(SelectedUseCase);
        }


        /// <summary>
        /// True only when no panel anywhere uses the entity. This covers screen panels and the
        /// master, when there is one, and every detail of each master-detail. The loop does not
        /// stop at the first panel that uses it.
        /// </summary>
        public bool CanRemoveEntity(Entity entity)
        {
            // Starts true and is ANDed with each panel's result, so a single panel that uses the
            // entity makes the answer false.
            bool response = true;
            foreach (var uc in this.app.UseCases)
            {
                foreach (var screen in uc.Screens)
                {
                    foreach (var md in screen.MasterDetails)
                    {
                        if (md.Master != null)
                            response &= PanelDoesNotUseEntity(md.Master, entity);
                        foreach (var detail in md.Details)
                        {
                            response &= PanelDoesNotUseEntity(detail, entity);
                        }
                    }
                    foreach (var panel in screen.Panels)
                    {
                        response &= PanelDoesNotUseEntity(panel, entity);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Entities are matched by an ordinal, case-sensitive comparison of Name, not by reference.
        /// Any match sets response, and the method returns its negation.
        /// </summary>
        private bool PanelDoesNotUseEntity(Panel panel, Entity entity)
        {
            bool response = false;
            string compareName=entity.Name;
            // Only control data groups that are queries are inspected. A control whose data group
            // is anything else is not compared here.
            foreach (var control in panel.Controls)
            {
                if (control.DataGroup != null)
                { 
                    var query = control.DataGroup as Query;
                    if (query != null)
                    {
                        foreach (var ent in query.UsedEntities)
	                    {
                            // Example: if a grid control's query lists an entity named "Client"
                            // among its UsedEntities, response becomes true. The method then
                            // returns false, and CanRemoveEntity reports that "Client" cannot be
                            // removed.
                            response |= ent.Name.Equals(compareName);
	                    }
                    }
                }
            }
            // Editable panels are checked through their bound entity and the entities in
            // UpdatesDeletesCascade.
            if (typeof(EditablePanel).IsAssignableFrom(panel.GetType()))
            {
                var editPanel = panel as EditablePanel;
                if (editPanel.Entity != null)
                {
                    response |= editPanel.Entity.Name.Equals(compareName);
                }
                foreach (var ent in editPanel.UpdatesDeletesCascade)
                {
                    response |= ent.Name.Equals(compareName);
                }
            }
            else
            {
                // Every panel that is not editable is treated as read-only. Its data group is
                // checked only when it is a query.
                var readOnlyPanel = panel as ReadOnlyPanel;
                if (readOnlyPanel.DataGroup != null)
                { 
                    var query = readOnlyPanel.DataGroup as Query;
                    if (query != null)
                    {
                        foreach (var ent in query.UsedEntities)
                        {
                            response |= ent.Name.Equals(compareName);
                        }
                    }
                }
            }
            return !response;
        }
    }
}
