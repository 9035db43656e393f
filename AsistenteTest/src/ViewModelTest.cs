/*
 * Drives the ViewModel as the window's handlers would and checks the application it builds:
 * numbered names, entities, use cases from each pattern and layout, screens, actions, panels,
 * master-details, controls, the clock and entity selection. Each test starts from NewViewModel, so
 * numbering restarts and the clock is stopped. Describe turns a use case's panels into one string,
 * so a single assertion can check the panel types, names, entities and controls a pattern builds.
 * The tests lean on the New methods leaving the selected use case, screen, panel and master-detail
 * on what they have just made, which the following calls then work on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Asistente.Managers;
using Asistente.Model.Representation;

namespace Asistente.Test
{
    /// <summary>
    /// The window's jobs, through the ViewModel methods that its handlers call.
    /// </summary>
    [TestClass]
    public class ViewModelTest
    {
        private ViewModel NewViewModel()
        {
            // Numerator is shared, so resetting it makes names such as Entity1, New1 and Screen2
            // come out the same in every test.
            Numerator.Instance.Reset();
            var viewModel = new ViewModel();
            // The clock is stopped so that no tick runs while a test reads it.
            viewModel.PlayPause();
            return viewModel;
        }

        /// <summary>
        /// One line a panel: type, name, entity or data group, then each control's pattern and
        /// quantity.
        /// </summary>
        private static string Describe(UseCase useCase)
        {
            // A panel that is not editable is read as a ReadOnlyPanel for its data group; a
            // missing entity or data group leaves its name empty, and TrimEnd drops the space a
            // panel with no controls leaves, giving lines such as Filter Filter1 :, while a use
            // case with no panels gives the empty string.
            return string.Join(" | ", useCase.Screens.SelectMany(screen => screen.Panels).Select(panel =>
                panel.GetType().Name + " " + panel.Name + " " +
                (panel is EditablePanel ? ((EditablePanel)panel).Entity : ((ReadOnlyPanel)panel).DataGroup)?.Name + ": " +
                string.Join(", ", panel.Controls.Select(control => control.ControlPattern + "*" + control.Quantity))).Select(line => line.TrimEnd()));
        }

        [TestMethod]
        public void NewEntityIsNumberedAndDeleteEntityRemovesIt()
        {
            var viewModel = NewViewModel();
            viewModel.NewEntity();
            viewModel.NewEntity();
            // Each new entity becomes the selected one, and DeleteEntity removes the selected one,
            // Entity2.
            Assert.AreEqual("Entity2", viewModel.SelectedEntity.Name);
            viewModel.DeleteEntity();
            Assert.AreEqual("Entity1", viewModel.App.Entities.Single().Name);
        }

        [TestMethod]
        public void CanRemoveEntityRefusesAnEntityThatIsStillUsed()
        {
            var viewModel = NewViewModel();
            // Six entities, each used in one way below: form entity, cascade, control data group,
            // report data group, master-detail master and detail.
            var used = Enumerable.Range(0, 6).Select(i => viewModel.App.NewEntity("Used" + i)).ToList();
            var unused = viewModel.App.NewEntity("Unused");
            viewModel.NewUseCase(null, UseCasePattern.Empty);
            viewModel.NewScreen();
            viewModel.NewPanel("Form");
            viewModel.SelectedEditablePanel.Entity = used[0];
            viewModel.SelectedEditablePanel.UpdatesDeletesCascade.Add(used[1]);
            // NewControl on the form gives a control whose data group is a query over used[2].
            viewModel.SelectedEditablePanel.NewControl().DataGroup = new Query(new List<Entity> { used[2] });
            viewModel.NewPanel("Report");
            viewModel.SelectedReadOnlyPanel.DataGroup = new Query(new List<Entity> { used[3] });
            // A master-detail that has no master yet is passed over.
            viewModel.NewMasterDetail();
            viewModel.NewMasterDetail();
            // The second master-detail gets a grid master on used[4] and a filter detail on
            // used[5].
            viewModel.NewMaster("Grid");
            viewModel.SelectedEditablePanel.Entity = used[4];
            viewModel.NewDetail("Filter");
            viewModel.SelectedEditablePanel.Entity = used[5];

            foreach (var entity in used)
            {
                Assert.IsFalse(viewModel.CanRemoveEntity(entity), entity.Name);
            }
            // Only the entity referenced nowhere may be removed.
            Assert.IsTrue(viewModel.CanRemoveEntity(unused));
        }

        /// <summary>
        /// Many swaps the form for a grid, Complex adds a grid with no entity for the detail, and
        /// TwoPanels adds a grid listing Client with one PlainTextOutput; the other patterns build
        /// their own panels, and Empty builds none.
        /// </summary>
        [DataTestMethod]
        [DataRow(UseCasePattern.View, UseCaseLayoutCombinations.ComplexOneTwoPanel, "View1",
            "Form Form1 Client: PlainTextInput*5 | Grid Grid1 : PlainTextInput*5 | Grid Grid2 Client: PlainTextOutput*1")]
        [DataRow(UseCasePattern.New, UseCaseLayoutCombinations.SimpleManyOnePanel, "New1", "Grid Grid1 Client: PlainTextInput*5")]
        [DataRow(UseCasePattern.LogicDelete, UseCaseLayoutCombinations.SimpleOneOnePanel, "LogicDelete1", "Form Form1 Client: PlainTextInput*5")]
        [DataRow(UseCasePattern.PhysicalDelete, UseCaseLayoutCombinations.ComplexManyOnePanel, "PhysicalDelete1",
            "Grid Grid1 Client: PlainTextInput*5 | Grid Grid2 : PlainTextInput*5")]
        [DataRow(UseCasePattern.Update, UseCaseLayoutCombinations.SimpleOneTwoPanel, "Update1",
            "Form Form1 Client: PlainTextInput*5 | Grid Grid1 Client: PlainTextOutput*1")]
        [DataRow(UseCasePattern.Search, UseCaseLayoutCombinations.SimpleOneOnePanel, "Search1",
            "Filter Filter1 Client: PlainTextInput*3 | Grid Grid1 Client: PlainTextOutput*5")]
        [DataRow(UseCasePattern.Login, UseCaseLayoutCombinations.SimpleOneOnePanel, "Login1", "Form Form1 Client: PlainTextInput*2, CheckBox*1")]
        [DataRow(UseCasePattern.List, UseCaseLayoutCombinations.SimpleOneOnePanel, "List1", "Report Report1 Client: PlainTextOutput*5")]
        [DataRow(UseCasePattern.Configuration, UseCaseLayoutCombinations.SimpleOneOnePanel, "Configuration1",
            "Form Form1 Client: PlainTextInput*2, CheckBox*2, RadioButton*1, SlideControl*1, SmallSetMultipleSelector*1")]
        [DataRow(UseCasePattern.PasswordChange, UseCaseLayoutCombinations.SimpleOneOnePanel, "PasswordChange1", "Form Form1 Client: PlainTextInput*5")]
        [DataRow(UseCasePattern.Empty, UseCaseLayoutCombinations.SimpleOneOnePanel, "Empty1", "")]
        public void NewUseCaseBuildsThePatternsScreen(UseCasePattern pattern, UseCaseLayoutCombinations layout, string name, string panels)
        {
            var viewModel = NewViewModel();
            // The pattern and name come back on the new selected use case, which is the only one
            // in App.UseCases.
            viewModel.NewUseCase(viewModel.App.NewEntity("Client"), pattern, layout);
            Assert.AreEqual(name, viewModel.SelectedUseCase.Name);
            Assert.AreEqual(pattern, viewModel.SelectedUseCase.Pattern);
            Assert.AreEqual(panels, Describe(viewModel.SelectedUseCase));
            CollectionAssert.AreEqual(new[] { viewModel.SelectedUseCase }, viewModel.App.UseCases);
        }

        [TestMethod]
        public void NewWorkWithUseCaseAddsItsNewDeleteAndUpdateAsActions()
        {
            var viewModel = NewViewModel();
            // WorkWith is made without a layout argument and gives a single grid on Client.
            viewModel.NewUseCase(viewModel.App.NewEntity("Client"), UseCasePattern.WorkWith);
            Assert.AreEqual("Grid Grid1 Client: PlainTextInput*5", Describe(viewModel.SelectedUseCase));
            // Making WorkWith1 also makes New1, LogicDelete1 and Update1, in that order, after it.
            CollectionAssert.AreEqual(new[] { "WorkWith1", "New1", "LogicDelete1", "Update1" },
                viewModel.App.UseCases.Select(useCase => useCase.Name).ToArray());
            // Its screen holds one action for each of those three use cases, in the same order.
            CollectionAssert.AreEqual(viewModel.App.UseCases.Skip(1).ToArray(),
                viewModel.SelectedUseCase.Screens[0].Actions.Select(action => action.UseCase).ToArray());
            // UseCaseManager builds no CreateReadUpdateDelete use case and throws instead.
            Assert.ThrowsException<NotImplementedException>(
                () => UseCaseManager.Instance.NewUseCase(UseCasePattern.CreateReadUpdateDelete, null));
        }

        [TestMethod]
        public void UseCaseChangesPatternClonesAndIsDeleted()
        {
            var viewModel = NewViewModel();
            viewModel.NewUseCase(viewModel.App.NewEntity("Client"), UseCasePattern.Login);
            var original = viewModel.SelectedUseCase;
            // ChangeUseCase sets the new pattern on the given use case object itself.
            viewModel.ChangeUseCase(original, UseCasePattern.View);
            Assert.AreEqual(UseCasePattern.View, original.Pattern);

            // The clone is added after the original and has the same panels.
            viewModel.CloneUseCase();
            var copy = viewModel.App.UseCases[1];
            Assert.AreEqual(Describe(original), Describe(copy));
            // Clearing the copy's panels leaves the original with its single panel, so the two do
            // not share a panel list.
            copy.Screens[0].Panels.Clear();
            Assert.AreEqual(1, original.Screens[0].Panels.Count);

            // The original is still the selected use case, so DeleteUseCase removes it and leaves
            // the copy.
            viewModel.DeleteUseCase();
            CollectionAssert.AreEqual(new[] { copy }, viewModel.App.UseCases);

            var app = viewModel.App;
            // Reset puts a new, empty application in App.
            viewModel.Reset();
            Assert.AreNotSame(app, viewModel.App);
            Assert.AreEqual(0, viewModel.App.UseCases.Count + viewModel.App.Entities.Count);
        }

        [TestMethod]
        public void ScreenGetsActionsAndIsDeleted()
        {
            var viewModel = NewViewModel();
            // Login and Empty use cases are made here without an entity.
            viewModel.NewUseCase(null, UseCasePattern.Login);
            var login = viewModel.SelectedUseCase;
            viewModel.NewUseCase(null, UseCasePattern.Empty);
            viewModel.NewScreen();
            viewModel.NewAction();
            // NewAction adds Action1, and NewUseCaseAction adds Action2, whose UseCase is login.
            viewModel.NewUseCaseAction(login);
            // Login's screen was numbered first, so this one is Screen2.
            Assert.AreEqual("Screen2", viewModel.SelectedScreen.Name);
            CollectionAssert.AreEqual(new[] { "Action1", "Action2" }, viewModel.SelectedScreen.Actions.Select(action => action.Name).ToArray());
            Assert.AreSame(login, viewModel.SelectedScreen.Actions[1].UseCase);

            // DeleteScreen removes the selected screen of the selected use case only; Login keeps
            // its own.
            viewModel.DeleteScreen();
            Assert.AreEqual(0, viewModel.SelectedUseCase.Screens.Count);
            Assert.AreEqual(1, login.Screens.Count);
        }

        [TestMethod]
        public void PanelsAreMadeByTypeNameAndDeleted()
        {
            var viewModel = NewViewModel();
            var client = viewModel.App.NewEntity("Client");
            var order = viewModel.App.NewEntity("Order");
            viewModel.NewUseCase(null, UseCasePattern.Empty);
            viewModel.NewScreen();
            // Each type name makes a panel of that class, and the last of each kind made stays
            // selected.
            foreach (var type in new[] { "Filter", "Form", "Grid", "Report", "Graph" })
            {
                viewModel.NewPanel(type);
            }
            Assert.AreEqual("Filter Filter1 : | Form Form1 : | Grid Grid1 : | Report Report1 : | Graph Graph1 :", Describe(viewModel.SelectedUseCase));
            // A Graph is a read-only panel, so it is selected in both places.
            Assert.AreSame(viewModel.SelectedGraph, viewModel.SelectedReadOnlyPanel);

            // The selected editable panel is the Grid, the last editable one made.
            viewModel.SelectedEditablePanel.Entity = client;
            viewModel.SelectedEditablePanel.UpdatesDeletesCascade = new List<Entity> { order };
            // DeleteSelectedEntity clears the panel's entity.
            viewModel.DeleteSelectedEntity();
            Assert.IsNull(viewModel.SelectedEditablePanel.Entity);
            viewModel.SelectedGraph.DataGroup = new Query(new List<Entity> { client, order });
            // A query's name joins its entities' names with a dash in the order given.
            Assert.AreEqual("Client - Order", viewModel.SelectedGraph.DataGroup.Name);

            // These remove the selected Grid and Graph, leaving the other three panels.
            viewModel.DeleteEditablePanel();
            viewModel.DeleteReadOnlyPanel();
            Assert.AreEqual("Filter Filter1 : | Form Form1 : | Report Report1 :", Describe(viewModel.SelectedUseCase));
            viewModel.NewMasterDetail();
            // Inside a master-detail, the new detail becomes the selected editable panel, so
            // DeleteEditablePanel removes it from Details.
            viewModel.NewDetail("Form");
            viewModel.DeleteEditablePanel();
            Assert.AreEqual(0, viewModel.SelectedMasterDetail.Details.Count);
        }

        [TestMethod]
        public void SelectedPanelIsFoundUnderItsScreenAndUseCase()
        {
            var viewModel = NewViewModel();
            viewModel.NewUseCase(null, UseCasePattern.Login);
            var screen = viewModel.SelectedUseCase.Screens[0];
            var panel = screen.Panels[0];
            // The path runs from the use case through the screen down to the panel itself.
            CollectionAssert.AreEqual(new Element[] { viewModel.SelectedUseCase, screen, panel },
                viewModel.App.getHierarchicalHigherData(panel));

            var changed = new List<string>();
            ((INotifyPropertyChanged)panel).PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // Setting IsExpanded raises PropertyChanged once, with that property's name.
            panel.IsExpanded = true;
            CollectionAssert.AreEqual(new[] { "IsExpanded" }, changed);
        }

        [TestMethod]
        public void ControlsAreAddedToTheSelectedPanelAndDeleted()
        {
            var viewModel = NewViewModel();
            viewModel.NewUseCase(null, UseCasePattern.Empty);
            viewModel.NewScreen();
            viewModel.NewPanel("Grid");
            // Each of these adds one PlainTextInput to the panel just made, through the editable
            // and the read-only selection.
            viewModel.NewControlEditablePanel();
            viewModel.NewPanel("Report");
            viewModel.NewControlReadOnlyPanel();
            Assert.AreEqual("Grid Grid1 : PlainTextInput*1 | Report Report1 : PlainTextInput*1", Describe(viewModel.SelectedUseCase));
            // Control numbering runs across panels, so the report's control is Control2.
            Assert.AreEqual("Control2", viewModel.SelectedReadOnlyPanel.Controls[0].Name);

            viewModel.SelectedControl = viewModel.SelectedEditablePanel.Controls[0];
            // The control is removed through the panel's own list.
            viewModel.SelectedEditablePanel.Controls.Remove(viewModel.SelectedControl);
            Assert.AreEqual(0, viewModel.SelectedEditablePanel.Controls.Count);
        }

        [TestMethod]
        public void MasterDetailTakesAMasterAndDetailsOfEachType()
        {
            var viewModel = NewViewModel();
            viewModel.NewUseCase(null, UseCasePattern.Empty);
            viewModel.NewScreen();
            viewModel.NewMasterDetail();
            var masterDetail = viewModel.SelectedMasterDetail;
            Assert.AreEqual("MasterDetail1", masterDetail.Name);
            // Each NewMaster replaces the master and selects it as the editable panel, and each
            // NewDetail adds a detail of the same type.
            foreach (var type in new[] { "Filter", "Form", "Grid" })
            {
                viewModel.NewMaster(type);
                Assert.AreEqual(type, masterDetail.Master.GetType().Name);
                Assert.AreSame(masterDetail.Master, viewModel.SelectedEditablePanel);
                viewModel.NewDetail(type);
            }
            // Each master takes number 1 of its type, so every detail is the second of its kind.
            CollectionAssert.AreEqual(new[] { "Filter2", "Form2", "Grid2" }, masterDetail.Details.Select(detail => detail.Name).ToArray());

            // DeleteMasterDetail removes the selected master-detail from its screen.
            viewModel.DeleteMasterDetail();
            Assert.AreEqual(0, viewModel.SelectedScreen.MasterDetails.Count);
        }

        [TestMethod]
        public void ClockCarriesStopsResumesAndIsCopiedIntoTheApplication()
        {
            var viewModel = NewViewModel();
            Assert.IsFalse(viewModel.Time.Enabled);
            // Calling AddSecond by hand from 0:59:59 shows the carry from seconds to minutes to
            // hours, printed without zero padding.
            viewModel.Minutes = 59;
            viewModel.Seconds = 59;
            viewModel.AddSecond(null, EventArgs.Empty);
            Assert.AreEqual("1:0:0", viewModel.Hour + ":" + viewModel.Minutes + ":" + viewModel.Seconds);

            // UpdateAppTime copies the clock into the application, whose GetTime has the same
            // format.
            viewModel.UpdateAppTime();
            Assert.AreEqual("1:0:0", viewModel.App.GetTime());

            // PlayPause toggles the timer, and the second call stops it again before the test
            // ends.
            viewModel.PlayPause();
            Assert.IsTrue(viewModel.Time.Enabled);
            viewModel.PlayPause();
        }

        [TestMethod]
        public void EntitySelectionOffersTheApplicationsEntitiesUnchecked()
        {
            var app = new Application();
            app.NewEntity("Client").IsChecked = true;
            app.NewEntity("Order");
            // The single-selection view model fills its list as the multiple one does.
            var selection = new SingleEntitySelectionViewModel();
            // The listed entities equal App.Entities in order and none of them is checked, though
            // Client was checked before.
            selection.PopulateEntities(app);
            CollectionAssert.AreEqual(app.Entities, selection.Entities);
            Assert.IsFalse(selection.Entities.Any(entity => entity.IsChecked));
        }
    }
}
