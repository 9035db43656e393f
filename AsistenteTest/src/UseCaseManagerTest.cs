/*
 * Checks the screen layout UseCaseManager builds for each UseCasePattern: how many screens and
 * panels it has, each panel's generated name and bound entity, and the control groups inside each
 * panel. Each test first resets the shared Numerator, so expected names count from 1. Within one
 * test, names keep advancing across calls, as the second call in TestGetNew and TestGetNewComplex
 * shows. The expected names show separate counters per prefix. The use case name (New, Login, ...)
 * and the panel names (Form, Grid, Filter, Report) each advance on their own.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Asistente.Managers;
using Asistente.Model.Representation;

namespace Asistente.Test
{
    [TestClass]
    public class UseCaseManagerTest
    {
        /// <summary>
        /// Brings the Numerator singleton's counters back to their start. Without it, the numbers
        /// in expected names would depend on which tests ran earlier in the same process.
        /// </summary>
        protected void Reset()
        {
            // Asegura que empecemos de cero
            Numerator.Instance.Reset();
        }

        [TestMethod]
        public void TestGetLogin()
        {
            Reset();
            var user = new Entity() { Name = "User" };
            // Uses the two-argument overload, giving only the pattern and a single entity.
            var uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.Login, user);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>("Login1", uc.Name);
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 1);
            Assert.AreEqual<string>("Form1", uc.Screens[0].Panels[0].Name);
            // Each control entry pairs a ControlPattern with a Quantity. Login expects two entries
            // in this order: 2 of Text, then 1 of Button.
            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 2);
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[0].Quantity, 2);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[1].Quantity, 1);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[1].ControlPattern, ControlPattern.Button);

        }

        [TestMethod]
        public void TestGetPasswordChange()
        {
            Reset();
            var user = new Entity() { Name = "User" };
            var uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.PasswordChange, user);

            Assert.IsNotNull(uc.Name);
            // AreEqual treats both arguments the same way for equality, so having the actual value
            // first only changes the wording of the failure message.
            Assert.AreEqual<string>(uc.Name, "PasswordChange1");
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 1);
            Assert.AreEqual<string>("Form1", uc.Screens[0].Panels[0].Name);
            // PasswordChange has a single entry of five Text controls, with no Button entry.
            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 1);
            Assert.AreEqual<int>(5, uc.Screens[0].Panels[0].Controls[0].Quantity);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);
        }


        [TestMethod]
        public void TestGetWorkWith()
        {
            Reset();
            var user = new Entity() { Name = "User" };
            var uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.WorkWith, user);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>(uc.Name, "WorkWith1");
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 1);
            // The WorkWith panel is named from the Grid prefix, yet its only control entry is
            // Text, not Grid.
            Assert.AreEqual<string>("Grid1", uc.Screens[0].Panels[0].Name);
            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels[0].Controls[0].Quantity == 5);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);
        }
        [TestMethod]
        public void TestGetNew()
        {
            Reset();
            var user = new Entity() { Name = "User" };
            var uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.New, user);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>("New1", uc.Name);
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 1);
            Assert.AreEqual<string>("Form1", uc.Screens[0].Panels[0].Name);
            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 1);
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[0].Quantity, 5);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);

            // No Reset comes before this call. Both counters carry on from the first call, so this
            // use case becomes New2 and its form becomes Form2.
            uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.New, user);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>("New2", uc.Name);
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 1);
            Assert.AreEqual<string>("Form2", uc.Screens[0].Panels[0].Name);
            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 1);
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[0].Quantity, 5);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);
        }

        [TestMethod]
        public void TestGetNewComplex()
        {
            Reset();
            var master = new Entity() { Name = "Master" };
            var detail = new Entity() { Name = "Detail" };
            // Uses the full overload: master entity, detail entity, complexity, cardinality and
            // layout.
            var uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.New, master, detail, UseCaseComplexity.MasterDetail, UseCaseCardinality.ManyToOne, UseCaseLayout.Grid);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>("New1", uc.Name);
            Assert.IsTrue(uc.Screens.Count == 1);

            // MasterDetail puts both entities on one screen as two panels, with the master first
            // and the detail second.
            Assert.IsTrue(uc.Screens[0].Panels.Count == 2);

            // With ManyToOne, the master gets a Form panel and the detail a Grid panel. It is
            // Grid1 because no grid has been numbered since the Reset.
            Assert.AreEqual<string>("Form1", uc.Screens[0].Panels[0].Name);
            // A cast with as yields null if the panel is not an EditablePanel. A wrong panel type
            // would then fail with a NullReferenceException rather than an assertion message.
            Assert.AreEqual<string>("Master", (uc.Screens[0].Panels[0] as EditablePanel).Entity.Name);
            Assert.AreEqual<string>("Grid1", uc.Screens[0].Panels[1].Name);
            Assert.AreEqual<string>("Detail", (uc.Screens[0].Panels[1] as EditablePanel).Entity.Name);
            
            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 1);
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[0].Quantity, 5);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);

            Assert.IsTrue(uc.Screens[0].Panels[1].Controls.Count == 1);
            Assert.AreEqual<int>(5, uc.Screens[0].Panels[1].Controls[0].Quantity);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[1].Controls[0].ControlPattern, ControlPattern.Text);

            // Same entities and layout, but ManyToMany cardinality, with the counters still
            // carrying on from the ManyToOne call.
            uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.New, master, detail, UseCaseComplexity.MasterDetail, UseCaseCardinality.ManyToMany, UseCaseLayout.Grid);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>("New2", uc.Name);
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 2);
            // With ManyToMany, both master and detail become Grid panels. They are numbered Grid2
            // and Grid3 because the first call already used Grid1 for its detail. No Form is
            // created, so the Form counter stays at 1.
            Assert.AreEqual<string>("Grid2", uc.Screens[0].Panels[0].Name);
            Assert.AreEqual<string>("Master", (uc.Screens[0].Panels[0] as EditablePanel).Entity.Name);
            Assert.AreEqual<string>("Grid3", uc.Screens[0].Panels[1].Name);
            Assert.AreEqual<string>("Detail", (uc.Screens[0].Panels[1] as EditablePanel).Entity.Name);

            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 1);
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[0].Quantity, 5);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);

            Assert.IsTrue(uc.Screens[0].Panels[1].Controls.Count == 1);
            Assert.AreEqual<int>(uc.Screens[0].Panels[1].Controls[0].Quantity, 5);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[1].Controls[0].ControlPattern, ControlPattern.Text);
        }

        [TestMethod]
        public void TestGetSearch()
        {
            Reset();
            var user = new Entity() { Name = "User" };
            // Search is built from one entity, but it still produces two panels.
            var uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.Search, user);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>("Search1", uc.Name);
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 2);
            // The Filter panel and the Grid panel are both bound to the same User entity.
            Assert.AreEqual<string>("Filter1", uc.Screens[0].Panels[0].Name);
            Assert.AreEqual<string>("User", (uc.Screens[0].Panels[0] as EditablePanel).Entity.Name);
            Assert.AreEqual<string>("Grid1", uc.Screens[0].Panels[1].Name);
            Assert.AreEqual<string>("User", (uc.Screens[0].Panels[1] as EditablePanel).Entity.Name);

            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 1);
            // The filter panel expects 3 Text controls. The result panel expects 5 controls of the
            // Grid pattern rather than Text.
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[0].Quantity, 3);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);

            Assert.IsTrue(uc.Screens[0].Panels[1].Controls.Count == 1);
            Assert.AreEqual<int>(uc.Screens[0].Panels[1].Controls[0].Quantity, 5);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[1].Controls[0].ControlPattern, ControlPattern.Grid);
        }

        [TestMethod]
        public void TestGetList()
        {
            Reset();
            var user = new Entity() { Name = "User" };
            // List pairs a Form panel with a Report panel.
            var uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.List, user);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>("List1", uc.Name);
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 2);
            Assert.AreEqual<string>("Form1", uc.Screens[0].Panels[0].Name);
            Assert.AreEqual<string>("User", (uc.Screens[0].Panels[0] as EditablePanel).Entity.Name);
            // Only the Report panel's name is checked. Its entity is not, unlike the Form panel
            // above.
            Assert.AreEqual<string>("Report1", uc.Screens[0].Panels[1].Name);

            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 1);
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[0].Quantity, 3);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);

            Assert.IsTrue(uc.Screens[0].Panels[1].Controls.Count == 1);
            Assert.AreEqual<int>(uc.Screens[0].Panels[1].Controls[0].Quantity, 5);
            // Like Search, the second panel holds 5 Grid-pattern controls, while the form has 3
            // Text controls.
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[1].Controls[0].ControlPattern, ControlPattern.Grid);
        }

        [TestMethod]
        public void TestGetConfiguration()
        {
            Reset();
            var configuration = new Entity() { Name = "Configuration" };
            // The entity name Configuration does not affect the result. The pattern does, and the
            // use case takes its name from the pattern.
            var uc = UseCaseManager.Instance.NewUseCase(UseCasePattern.Configuration, configuration);

            Assert.IsNotNull(uc.Name);
            Assert.AreEqual<string>("Configuration1", uc.Name);
            Assert.IsTrue(uc.Screens.Count == 1);
            Assert.IsTrue(uc.Screens[0].Panels.Count == 1);
            Assert.AreEqual<string>("Form1", uc.Screens[0].Panels[0].Name);

            // Configuration is the only pattern here with five control entries in one panel. Their
            // expected order is Text 2, Button 2, ComboBox 1, Bool 1, Label 1. The checks index by
            // position, so reordering the entries breaks this test even if the totals stay the
            // same.
            Assert.IsTrue(uc.Screens[0].Panels[0].Controls.Count == 5);
            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[0].Quantity, 2);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[0].ControlPattern, ControlPattern.Text);

            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[1].Quantity, 2);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[1].ControlPattern, ControlPattern.Button);

            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[2].Quantity, 1);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[2].ControlPattern, ControlPattern.ComboBox);

            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[3].Quantity, 1);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[3].ControlPattern, ControlPattern.Bool);

            Assert.AreEqual<int>(uc.Screens[0].Panels[0].Controls[4].Quantity, 1);
            Assert.AreEqual<ControlPattern>(uc.Screens[0].Panels[0].Controls[4].ControlPattern, ControlPattern.Label);
        }
    }
}
