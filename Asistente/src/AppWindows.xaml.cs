/*
 * Code-behind for a WPF editor window that builds an application model and sizes it with IFPUG and
 * COSMIC. Button and selection handlers pass each user action to one shared ViewModel, then rebind
 * the affected controls through Refresh and move the tab control to the page for the object just
 * created or picked. The tree view's selection sets the view model's Selected* properties, and
 * most edit and delete handlers act on those properties, so a tree or grid selection has to come
 * before them. A one-minute DispatcherTimer writes a timestamped XML backup, and each help button
 * searches for a CHM file and opens it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Asistente.Model.Representation;
using System.Windows.Controls.Primitives;
using System.Threading;
using System.Windows.Threading;
using SearchOption = System.IO.SearchOption;
using Control = Asistente.Model.Representation.Control;
using Panel = Asistente.Model.Representation.Panel;

namespace Asistente
{
    /// <summary>
    /// Interaction logic for AppWindows.xaml
    /// </summary>
    public partial class AppWindows : Window
    {
        /// <summary>
        /// The same instance the markup's ObjectDataProvider exposes to bindings, so changes made
        /// here show up in bound controls once Refresh rebinds them. It is null if the "viewModel"
        /// resource is missing or is not an ObjectDataProvider holding a ViewModel.
        /// </summary>
        private readonly ViewModel viewModel;
        
        /// <summary>
        /// Constructor of the class AppWindows
        /// </summary>
        public AppWindows()
        {
            // Must run first: the window's resources, including the "viewModel" provider, exist
            // only after the markup has loaded.
            InitializeComponent();
            viewModel = (Resources["viewModel"] as ObjectDataProvider)?.ObjectInstance as ViewModel;
            // The timer is local, but a started DispatcherTimer is held by its Dispatcher, so it
            // keeps firing on the UI thread after the constructor returns.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Tick += DispatcherTimerTick;
            // Hours, minutes, seconds: one backup every minute.
            timer.Interval = new TimeSpan(0,1,0);
            timer.Start();
        }

        /// <summary>
        /// Creates a panel of the type picked in TypeOfPanel and opens the matching tab. The tab is
        /// chosen from the item's text: "Graph" opens the graph tab, "Report" opens the read-only
        /// panel tab, and any other text opens the editable panel tab.
        /// </summary>
        private void NewPanelClick(object sender, RoutedEventArgs e)
        {
            ListBoxItem selected = this.TypeOfPanel.SelectedItem as ListBoxItem;
            if (selected != null)
            {
                String item = selected.Content.ToString();
                viewModel.NewPanel(item);
                if (item.Equals("Graph"))
                {
                    GoToGraphTab();
                }
                else if (item.Equals("Report"))
                {
                    GoToReadOnlyPanel();
                }
                else
                {
                    GoToEditablePanel();
                }
            }
            // Runs even when nothing is selected and no panel was created, which just rebinds the
            // tree.
            Refresh(this.AppTreeView);
        }

        /// <summary>
        /// Adds an entity, shows the entity tab and rebinds the entity list so the new entry
        /// appears.
        /// </summary>
        private void NewEntityClick(object sender, RoutedEventArgs e)
        {
            viewModel.NewEntity();
            GoToEntityTab();
            Refresh(this.EntitiesBox);
        }

        private void CloneUseCaseClick(object sender, RoutedEventArgs e)
        {
            viewModel.CloneUseCase();
            Refresh(this.AppTreeView);
        }
        
        /// <summary>
        /// The control list and the tree are both rebound, because the new control appears in both.
        /// </summary>
        private void NewControlReadOnlyPanelClick(object sender, RoutedEventArgs e)
        {
            viewModel.NewControlReadOnlyPanel();
            Refresh(this.ControlsReadOnly);
            Refresh(this.AppTreeView);
        }

        private void NewActionClick(object sender, RoutedEventArgs e)
        {
            viewModel.NewAction();
            Refresh(this.actionsGrid);
        }
        /// <summary>
        /// The selected use case is passed as-is; a null SelectedItem reaches NewUseCaseAction as
        /// null.
        /// </summary>
        private void NewUseCaseActionClick(object sender, RoutedEventArgs e)
        {
            viewModel.NewUseCaseAction((UseCase)ComboBoxUseCase.SelectedItem);
            Refresh(this.actionsGrid);
        }
        /// <summary>
        /// Creates a master-detail element, shows its tab and rebinds the tree that lists it.
        /// </summary>
        private void NewMasterDetailClick(object sender, RoutedEventArgs e)
        {

            viewModel.NewMasterDetail();
            GoToMasterDetail();
            Refresh(this.AppTreeView);
        }
        private void NewControlEditablePanelClick(object sender, RoutedEventArgs e)
        {
            viewModel.NewControlEditablePanel();
            Refresh(this.ControlsEditable);
            Refresh(this.AppTreeView);
        }
        private void NewScreenClick(object sender, RoutedEventArgs e)
        {
            viewModel.NewScreen();
            GoToScreenTab();
            Refresh(this.AppTreeView);
        }
        /// <summary>
        /// Builds a use case from the pattern and entity picked on the application tab. When no
        /// layout is picked it falls back to SimpleOneOnePanel.
        /// </summary>
        private void NewUseCaseClick(object sender, RoutedEventArgs e)
        {
            UseCasePattern pattern = (UseCasePattern)this.UseCasePatternBoxApp.SelectedItem;
            Entity entity = (Entity)this.EntitiesBox.SelectedItem;
            if (this.UseCaseLayoutCombinationBoxApp.SelectedItem != null)
            {
                UseCaseLayoutCombinations useCaseLayout = (UseCaseLayoutCombinations)this.UseCaseLayoutCombinationBoxApp.SelectedItem;
                viewModel.NewUseCase(entity, pattern, useCaseLayout); 
                // Applies the same layout to the combo box again after the use case has been
                // built.
                UseCaseLayoutCombinationBoxApp.SelectedItem = useCaseLayout;

            }
            else
            {
                viewModel.NewUseCase(entity, pattern, UseCaseLayoutCombinations.SimpleOneOnePanel); 
            }
            // Copies the pattern into the use case tab's combo box. A change of selection there
            // raises UseCasePatternBoxUcSelectionChanged, which writes the pattern back into the
            // view model.
            this.UseCasePatternBoxUC.SelectedItem = pattern;
            Refresh(this.AppTreeView);
            // ComboBoxUseCase is rebound too, so NewUseCaseActionClick can offer the new use case.
            Refresh(this.ComboBoxUseCase);
            GoToUseCaseTab();

        }
        /// <summary>
        /// NewMasterClick and NewDetailClick read the same TypeOfPanelMasterDetail list. They do
        /// nothing at all, not even a refresh, when no item is selected.
        /// </summary>
        private void NewMasterClick(object sender, RoutedEventArgs e)
        {
            ListBoxItem selected = this.TypeOfPanelMasterDetail.SelectedItem as ListBoxItem;
            if (selected != null)
            {
                String item = selected.Content.ToString();
                viewModel.NewMaster(item);
                GoToEditablePanel();
                Refresh(this.AppTreeView);
            }
        }

        private void NewDetailClick(object sender, RoutedEventArgs e)
        {
            ListBoxItem selected = this.TypeOfPanelMasterDetail.SelectedItem as ListBoxItem;
            if (selected != null)
            {
                String item = selected.Content.ToString();
                viewModel.NewDetail(item);
                GoToEditablePanel();
                Refresh(this.AppTreeView);
            }
        }
        /// <summary>
        /// Toggles the play/pause state and rebinds the button so its bound content follows the new
        /// state.
        /// </summary>
        private void PlayStartClick(object sender, RoutedEventArgs e)
        {
            viewModel.PlayPause();
            Refresh(this.PlayPauseButton);
        }
        /// <summary>
        /// Recomputes the IFPUG result and shows its string form in the summary text box, then
        /// opens the summary tab.
        /// </summary>
        private void UpdateIfpugClick(object sender, MouseButtonEventArgs e)
        {
            viewModel.UpdateIfpug();
            this.IfpugModel.Text = viewModel.IfpugRepresentation.ToString();

            GoToSummaryTab();
        }

        private void UpdateCosmicClick(object sender, MouseButtonEventArgs e)
        {
            viewModel.UpdateCosmic();
            this.CosmicModel.Text = viewModel.CosmicRepresentation.ToString();
            GoToSummaryTab();
        }

        /// <summary>
        /// Recomputes both measures in one call and fills both summary text boxes from the view
        /// model's representations.
        /// </summary>
        private void UpdateClick(object sender, RoutedEventArgs e)
        {
            viewModel.Update();
            this.IfpugModel.Text = viewModel.IfpugRepresentation.ToString();
            this.CosmicModel.Text = viewModel.CosmicRepresentation.ToString();
            GoToSummaryTab();
        }

        /// <summary>
        /// Import and export are left entirely to the view model; no control is refreshed here.
        /// </summary>
        private void ImportClick(object sender, RoutedEventArgs e)
        {
            viewModel.Import();

        }
        private void ExportClick(object sender, RoutedEventArgs e)
        {
            viewModel.Export();
        }

        /// <summary>
        /// On Yes, the pattern picked in the use case tab replaces the pattern of the selected use
        /// case. The confirmation text warns that the old pattern is deleted. No leaves everything
        /// as it was.
        /// </summary>
        private void ChangePatternClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you really want to change this pattern? This pattern will be deleted.", "Message", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    UseCasePattern pattern = (UseCasePattern)this.UseCasePatternBoxUC.SelectedItem;
                    viewModel.ChangeUseCase(this.viewModel.SelectedUseCase, pattern);
                    // Puts the same pattern back into the combo box after the change, so it still
                    // shows the pattern now applied.
                    this.UseCasePatternBoxUC.SelectedItem = pattern;
                    Refresh(this.AppTreeView);
                    break;
                case MessageBoxResult.No:
                    break;
            }
            
        }
        /// <summary>
        /// Sets the data group of the selected control from a multi-entity dialog. A null result
        /// leaves the data group unchanged, an empty list clears it to null, and any other list is
        /// wrapped in a new Query.
        /// </summary>
        private void AsociateEntitiesClick(Object sender, RoutedEventArgs e)
        {
            List<Entity> entities = MultipleEntitySelection.ShowModal(viewModel.App);
            if (entities != null)
            {
                if (entities.Count != 0)
                    viewModel.SelectedControl.DataGroup = new Query(entities);
                else
                    viewModel.SelectedControl.DataGroup = null;
            }
            // Both panel views are rebound, because the selected control may belong to an editable
            // panel or a read-only panel.
            this.Refresh(this.EditablePanel);
            this.Refresh(this.ControlsReadOnly);
            
        }

        /// <summary>
        /// Stores the chosen entities as the editable panel's UpdatesDeletesCascade list. An empty
        /// list is stored as well; only a null result is ignored.
        /// </summary>
        private void ReferenceEntityClick(Object sender, RoutedEventArgs e)
        {
            List<Entity> entities = MultipleEntitySelection.ShowModal(viewModel.App);
            if (entities != null)
            {
                viewModel.SelectedEditablePanel.UpdatesDeletesCascade = entities;
                this.Refresh(this.referencedEntitiesLabel);
            }
 
        }

        /// <summary>
        /// Sets the single entity of the selected editable panel; a null result from the dialog
        /// changes nothing.
        /// </summary>
        private void DefineEntityClick(Object sender, RoutedEventArgs e)
        {
            Entity entity = SingleEntitySelection.ShowModal(viewModel.App);
            if (entity != null)
            {
                viewModel.SelectedEditablePanel.Entity = entity;
                this.Refresh(this.labelSelectedEntity);
            }
            
        }

        /// <summary>
        /// Sets the data group of a graph or a read-only panel from the chosen entities. Unlike
        /// AsociateEntitiesClick, an empty list is still wrapped in a Query rather than cleared.
        /// </summary>
        private void DefineDataGroupClick(Object sender, RoutedEventArgs e)
        {

            List<Entity> entities = MultipleEntitySelection.ShowModal(viewModel.App);
            if (entities != null)
            {
                (Tab.SelectedItem == Graph ? viewModel.SelectedGraph : viewModel.SelectedReadOnlyPanel).DataGroup = new Query(entities);
            }
            // Both labels are rebound whichever target was changed, since only one of the two tabs
            // is visible.
            this.Refresh(this.dataGroupLabelReadOnlyPanel);
            this.Refresh(this.dataGroupLabelGraph);


        }

        /// <summary>
        /// The question is asked first, but the answer is used only when CanRemoveEntity allows
        /// removal. Otherwise a message explains that the entity is in use, whatever the user
        /// answered.
        /// </summary>
        private void DeleteEntityClick(Object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you really want to delete this entity?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Hand);
            
            if (viewModel.CanRemoveEntity(viewModel.SelectedEntity))
            {
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        viewModel.DeleteEntity();
                        Refresh(this.EntitiesBox);
                        break;
                    case MessageBoxResult.No:
                        break;
                }
            }
            else
            {
                MessageBox.Show("the entity can't be removed because it's being used by another component");
            }
        }

        /// <summary>
        /// On Yes the whole model is reset through the view model; this handler refreshes no
        /// control itself.
        /// </summary>
        private void DeleteApplicationClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you really want to delete this app?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Hand);
            switch (result)
            {
                case MessageBoxResult.Yes:
                                        
                    viewModel.Reset();
                    break;
                case MessageBoxResult.No:
                    break;
            }
        }

        /// <summary>
        /// Clears the entity of the selected editable panel and rebinds the label that shows it.
        /// </summary>
        private void DeleteSelectedEntityClick(Object sender, RoutedEventArgs e)
        {
            viewModel.DeleteSelectedEntity();
            Refresh(this.labelSelectedEntity);
        }

        /// <summary>
        /// The delete handlers from here to DeleteScreenClick share one shape. On Yes they delete
        /// the currently selected element through the view model, return to the application tab and
        /// rebind the tree. No changes nothing.
        /// </summary>
        private void DeleteMasterDetailClick(Object sender, RoutedEventArgs e)
        {

            MessageBoxResult result = MessageBox.Show("Do you really want to delete this master detail?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Hand);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    viewModel.DeleteMasterDetail();
                    GoToApplicationTab();
                    Refresh(this.AppTreeView);
                    break;
                case MessageBoxResult.No:
                    break;
            }
        }

        private void DeleteUseCaseClick(Object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you really want to delete this use case?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Hand);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    viewModel.DeleteUseCase();
                    GoToApplicationTab();
                    Refresh(this.AppTreeView);
                    break;
                case MessageBoxResult.No:
                    break;
            }
        }

        private void DeleteReadOnlyPanelClick(Object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you really want to change this readonly panel?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    viewModel.DeleteReadOnlyPanel();
                    GoToApplicationTab();
                    Refresh(this.AppTreeView);
                    break;

                case MessageBoxResult.No:
                    break;
            }
        }

        private void DeleteEditablePanelClick(Object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you really want to change this editable panel?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    viewModel.DeleteEditablePanel();
                    GoToApplicationTab();
                    Refresh(this.AppTreeView);
                    break;

                case MessageBoxResult.No:
                    break;
            }
        }

        private void DeleteScreenClick(Object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you really want to change this screen?", "Message", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    viewModel.DeleteScreen();
                    GoToApplicationTab();
                    Refresh(this.AppTreeView);
                    break;

                case MessageBoxResult.No:
                    break;
            }
        }
        /// <summary>
        /// Removes the control last picked in the editable panel grid, which
        /// ControlGridEditablePanelSelection keeps in SelectedControl, from the selected editable
        /// panel.
        /// </summary>
        private void DeleteEditablePanelControlButton_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SelectedEditablePanel.Controls.Remove(viewModel.SelectedControl);
            Refresh(this.ControlsEditable);
            Refresh(this.AppTreeView);
        }
        /// <summary>
        /// Same as the editable case, but for the read-only panel and its control grid.
        /// </summary>
        private void DeleteReadOnlyPanelControl_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SelectedReadOnlyPanel.Controls.Remove(viewModel.SelectedControl);
            Refresh(this.ControlsReadOnly);
            Refresh(this.AppTreeView);
        }
        /// <summary>
        /// The action is read straight from the grid rather than from the view model and is removed
        /// from the selected screen's Actions.
        /// </summary>
        private void DeleteAction_Click(object sender, RoutedEventArgs e)
        {
            Asistente.Model.Representation.Action action = this.actionsGrid.SelectedItem as Asistente.Model.Representation.Action;
            this.viewModel.SelectedScreen.Actions.Remove(action);
            Refresh(this.actionsGrid);
        }

        /// <summary>
        /// Replays the selection logic when the tree gets focus, so clicking an item that is
        /// already selected still opens its tab. The handler reads only AppTreeView.SelectedItem,
        /// so null event args are enough.
        /// </summary>
        private void TreeViewGotFocus(object sender, RoutedEventArgs e)
        {
            this.AppTreeViewSelectedItemChanged(sender, null);
        }
        /// <summary>
        /// Sends the tree's selected item to the matching Selected* property and tab. UseCase,
        /// Screen, MasterDetail, Graph and Control are matched by exact type. Panel and
        /// EditablePanel use IsAssignableFrom, so their subclasses also match.
        /// </summary>
        private void AppTreeViewSelectedItemChanged(Object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.AppTreeView.SelectedItem != null)
            {
                if (this.AppTreeView.SelectedItem.GetType() == typeof(UseCase))
                {
                    GoToUseCaseTab();
                    viewModel.SelectedUseCase = this.AppTreeView.SelectedItem as UseCase;
                }
                else if (this.AppTreeView.SelectedItem.GetType() == typeof(Screen))
                {
                    GoToScreenTab();
                    viewModel.SelectedScreen = this.AppTreeView.SelectedItem as Screen;
                }
                else if (this.AppTreeView.SelectedItem.GetType() == typeof(MasterDetail))
                {
                    viewModel.SelectedMasterDetail = this.AppTreeView.SelectedItem as MasterDetail;
                    GoToMasterDetail();
                }
                else if (typeof(Panel).IsAssignableFrom((this.AppTreeView.SelectedItem.GetType())))
                {
                    if (typeof(EditablePanel).IsAssignableFrom((this.AppTreeView.SelectedItem.GetType())))
                    {
                        viewModel.SelectedEditablePanel = this.AppTreeView.SelectedItem as EditablePanel;
                        GoToEditablePanel();
                    }
                    else if (this.AppTreeView.SelectedItem.GetType() == typeof(Graph))
                    {
                        viewModel.SelectedGraph = this.AppTreeView.SelectedItem as Graph;
                        GoToGraphTab();
                    }
                    else
                    {
                        viewModel.SelectedReadOnlyPanel = this.AppTreeView.SelectedItem as ReadOnlyPanel;
                        GoToReadOnlyPanel();
                    }   
                }
                else if (this.AppTreeView.SelectedItem.GetType() == typeof(Control))
                {
                }
                else
                {
                    // Any other item, such as the application root, returns to the application
                    // tab.
                    GoToApplicationTab();
                }
            }
            
        }

        /// <summary>
        /// These grid handlers keep SelectedControl current; the control delete and entity
        /// association handlers depend on it.
        /// </summary>
        private void ControlGridEditablePanelSelection(Object sender, SelectionChangedEventArgs e)
        {
            viewModel.SelectedControl = this.ControlsEditable.SelectedItem as Control;
        }

        private void ControlGridReadOnlyPanelSelection(Object sender, SelectionChangedEventArgs e)
        {

            viewModel.SelectedControl = this.ControlsReadOnly.SelectedItem as Control;
        }

        private void EntitiesBoxSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            viewModel.SelectedEntity = this.EntitiesBox.SelectedItem as Entity;
            GoToEntityTab();
        }

        /// <summary>
        /// Keeps the view model's panel type string in step with the list. An empty selection
        /// leaves the old value in place.
        /// </summary>
        private void TypeOfPanelSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            ListBoxItem selected = this.TypeOfPanel.SelectedItem as ListBoxItem;
            if (selected != null)
                viewModel.TypeOfPanel = selected.Content.ToString();
        }

        /// <summary>
        /// The pattern and layout handlers also set flags in the view model that record a choice
        /// has been made.
        /// </summary>
        private void UseCasePatternBoxAppSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            viewModel.UseCasePattern = (UseCasePattern)this.UseCasePatternBoxApp.SelectedItem;
            viewModel.SelectedUseCasePattern = true;
        }

        private void UseCaseLayoutCombinationBoxAppSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            viewModel.UseCaseLayoutCombination = (UseCaseLayoutCombinations)this.UseCaseLayoutCombinationBoxApp.SelectedItem;
            viewModel.SelectedUseCaseLayout = true;
        }

        /// <summary>
        /// Also fires when NewUseCaseClick or ChangePatternClick set this box from code.
        /// </summary>
        private void UseCasePatternBoxUcSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            viewModel.UseCasePattern = (UseCasePattern)this.UseCasePatternBoxUC.SelectedItem;
            viewModel.SelectedUseCasePattern = true;
  

        }

        /// <summary>
        /// These handlers select from the master-detail and panel lists on the pages and open the
        /// matching tab, as a tree selection would.
        /// </summary>
        private void masterDetails_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            this.viewModel.SelectedMasterDetail = this.masterDetails.SelectedItem as MasterDetail;
            GoToMasterDetail();

        }

        private void panels_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            this.viewModel.SelectedEditablePanel = this.panels.SelectedItem as EditablePanel;
            GoToEditablePanel();

        }

        /// <summary>
        /// Refresh FrameworkElement.
        /// </summary>
        /// <param name="element">FrameworkElement that is going to refresh.</param>
        private void Refresh(FrameworkElement element)
        {
            // Clearing DataContext and setting it back makes every binding under the element read
            // its source again. The model objects do not have to raise change notices for that.
            object dataContext;
            // Read before the rebinding, so the selection that is restored afterwards is the one
            // from before it.
            Element elementSelected = this.AppTreeView.SelectedItem as Element;

            dataContext = element.DataContext;
            element.DataContext = null;
            element.DataContext = dataContext;
            if (elementSelected != null)
            {
                // Each element returned by getHierarchicalHigherData for the selection is first
                // collapsed and then expanded, so all of them end up expanded after the rebinding.
                // The selected element is then marked selected again.
                List<Element> elements = viewModel.App.getHierarchicalHigherData(elementSelected);
                foreach (Element item in elements)
                    item.IsExpanded = false;
                foreach (Element item in elements)
                    item.IsExpanded = true;

                elementSelected.IsSelected = true;
            }
        }
        ///<summary>
        ///go to application tab
        /// </summary>

        private void GoToApplicationTab()
        {
            // The GoTo helpers only set Tab.SelectedIndex. Each index is the tab's position within
            // Tab, from 0 for the application tab to 8 for the summary tab, so reordering the tabs
            // changes which page each helper opens.
            Tab.SelectedIndex = 0;
        }

        ///<summary>
        ///go to use case tab
        /// </summary>
        private void GoToUseCaseTab() {
            Tab.SelectedIndex = 1;
        }

        ///<summary>
        ///go to screen tab
        /// </summary>
        private void GoToScreenTab()
        {
            Tab.SelectedIndex = 2;
        }

        ///<summary>
        ///go to editable panel tab
        /// </summary>
        private void GoToEditablePanel()
        {
         Tab.SelectedIndex = 3;
        }

        ///<summary>
        ///go to read only panel tab
        /// </summary>
        private void GoToReadOnlyPanel()
        {
            Tab.SelectedIndex = 4;
        }
        ///<summary>
        ///go to graph panel tab
        /// </summary>
        private void GoToGraphTab()
        {
            Tab.SelectedIndex = 5;
        }
        ///<summary>
        ///go to MasterDetail page tab
        /// </summary>
        private void GoToMasterDetail()
        {
            Tab.SelectedIndex = 6;
        }

        ///<summary>
        /// go to entity tab
        /// </summary>
        private void GoToEntityTab()
        {
            Tab.SelectedIndex = 7;
        }

        ///<summary>
        ///go to summary tab
        /// </summary>
        private void GoToSummaryTab()
        {
            Tab.SelectedIndex = 8;
        }

        /// <summary>
        /// Searches every folder below the parent of the current working directory for the help
        /// file and passes the first match to Process.Start. When nothing matches, path[0] throws
        /// and the catch shows the message. This version also appends the searched folder to the
        /// message.
        /// </summary>
        private void QuestionTabApplicationButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                // Concatenating with "" turns the DirectoryInfo into its path string; a null
                // parent becomes "", which GetFiles rejects inside the try.
                path = System.IO.Directory.GetFiles(""+parentInfo , "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file Ayuda Asistente COSIF.CHM" + parentInfo);
            }
        }
        /// <summary>
        /// The help handlers that follow repeat the same search and open steps for their tabs; only
        /// some message texts differ.
        /// </summary>
        private void QuestionTabUseCaseButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                path = System.IO.Directory.GetFiles("" + parentInfo, "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file Ayuda Asistente COSIF.CHM");
            }
        }
        private void QuestionTabScreenButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                path = System.IO.Directory.GetFiles("" + parentInfo, "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file Ayuda Asistente COSIF.CHM");
            }
        }
        private void QuestionTabEditablePanelButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                path = System.IO.Directory.GetFiles("" + parentInfo, "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file Ayuda Asistente COSIF.CHM");
            }
        }
        private void QuestionTabReadOnlyPanelButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                path = System.IO.Directory.GetFiles("" + parentInfo, "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file aneles de Ayuda Asistente COSIF.CHM");
            }
        }

        private void QuestionTabEntityButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                path = System.IO.Directory.GetFiles("" + parentInfo, "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file Ayuda Asistente COSIF.CHM");
            }
        }

        private void QuestionTabGraphButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                path = System.IO.Directory.GetFiles("" + parentInfo, "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file Ayuda Asistente COSIF.CHM");
            }
        }
        private void QuestionTabMasterDetailsButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                path = System.IO.Directory.GetFiles("" + parentInfo, "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file Ayuda Asistente COSIF.CHM");
            }
        }
        private void QuestionTabDebuggingButtonClick(Object sender, RoutedEventArgs e)
        {
            System.IO.DirectoryInfo parentInfo = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory());
            try
            {
                string[] path;
                path = System.IO.Directory.GetFiles("" + parentInfo, "Ayuda Asistente COSIF.CHM", SearchOption.AllDirectories);

                System.Diagnostics.Process.Start(path[0]);
            }
            catch (Exception) {
                MessageBox.Show("An error occurred when attempting to open the file Ayuda Asistente COSIF.CHM");
            }
        }
        /// <summary>
        /// The two summary export handlers pass straight through to the view model.
        /// </summary>
        private void ExportHtmlIfpugResult(object sender, MouseButtonEventArgs e)
        {
            viewModel.ExportHtmlIfpugResult();
        }
        private void ExportCosmicSummary(object sender, MouseButtonEventArgs e)
        {
            viewModel.ExportCosmicSummary();
        }
        /// <summary>
        /// Dispatcher Timer tick.
        /// </summary>
        /// <param name="sender">Dispacher timer.</param>
        /// <param name="e">Event Dispacher Timer.</param>
        private void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Creates the backup folder on first use. UpdateAppTime runs before Export, so the
            // time it records is part of the saved file.
            if (!System.IO.Directory.Exists("C:\\Cosif\\"))
                System.IO.Directory.CreateDirectory("C:\\Cosif\\");
            viewModel.UpdateAppTime();
            // The name is Backup_, then the year, month and day with the month and day padded to
            // two digits, then _ and hour.minute.second without padding. So a backup taken at
            // 9:05:03 ends in "_9.5.3.xml".
            viewModel.Export("C:\\Cosif\\Backup_" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00")+ "_" + DateTime.Now.Hour.ToString() + "." + DateTime.Now.Minute.ToString() + "." + DateTime.Now.Second.ToString() +".xml");
        }

    }
}
