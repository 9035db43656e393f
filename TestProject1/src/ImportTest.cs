/*
 * Loads a saved project through Serializer.Deserialize, checks the entities, use cases, panels,
 * controls and actions it brings back, then measures it by setting it as a ViewModel's App and
 * calling Update.
 */
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Asistente;
using Asistente.Model.Representation;
using Asistente.Serialization;

namespace TestProject1
{
    [TestClass]
    public class ImportTest
    {
        /// <summary>
        /// What Import loads from a project file, and the sizes that Update then gives it.
        /// </summary>
        [TestMethod]
        public void DeserializeGivesBackTheProjectAndUpdateMeasuresIt()
        {
            // The case file is read from the Cases folder under the test's working directory.
            var app = Serializer.Instance.Deserialize("Cases/CasoDePrueba1.xml");
            // The saved name and clock time come back together.
            Assert.AreEqual("Ventas 1:30:36", app.Name + " " + app.GetTime());
            CollectionAssert.AreEqual(new[] { "Client", "Product" }, app.Entities.Select(entity => entity.Name).ToArray());
            CollectionAssert.AreEqual(new[] { "Login1", "Empty1" }, app.UseCases.Select(useCase => useCase.Name).ToArray());
            Assert.AreEqual(UseCasePattern.Empty, app.UseCases[1].Pattern);

            var screen = app.UseCases[1].Screens.Single();
            // The panels come back as their own classes, so these casts reach Graph, Report, Form
            // and Grid.
            var graph = (Graph)screen.Panels[0];
            Assert.AreEqual(2, graph.Parameters);
            CollectionAssert.AreEqual(new[] { "Client", "Product" }, ((Query)graph.DataGroup).UsedEntities.Select(entity => entity.Name).ToArray());
            Assert.AreEqual("Product", ((Entity)((Report)screen.Panels[1]).DataGroup).Name);
            var masterDetail = screen.MasterDetails.Single();
            Assert.AreEqual("Client", ((Form)masterDetail.Master).Entity.Name);
            var chooser = ((Grid)masterDetail.Details.Single()).Controls.Single();
            Assert.AreEqual(ControlPattern.DropDownChooser, chooser.ControlPattern);
            Assert.AreEqual("Action1", app.UseCases[0].Screens[0].Actions.Single().Name);

            // Update runs both measures and stores the totals on the loaded application.
            var viewModel = new ViewModel { App = app };
            viewModel.Update();
            // Login1 EQ 3, Empty1 EO 5, the drop-down EQ 3, Client ILF 7 and Product EIF 5.
            Assert.AreEqual(23, app.IfpugSize);
            // Login1 3 and Empty1 12 data movements.
            Assert.AreEqual(15, app.CosmicSize);
        }
    }
}
