/*
 * Builds one small application through the ViewModel and checks the sizes that UpdateIfpug,
 * UpdateCosmic and Update derive from it, with the text, HTML and spreadsheet summaries of the
 * measured models. Most tests start from NewMeasuredViewModel, so their expected numbers share one
 * base of 22 UFP and 13 CFP. Some change that base first, by overwriting the counts of a use case
 * or entity or by adding a master-detail, and compare with it. The IFPUG weight tables and single
 * COSMIC rules are also called directly on IfpugMeasureManager, CosmicConverter and
 * FunctionalProcess, away from any ViewModel.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Asistente.Managers;
using Asistente.Model.COSMIC;
using Asistente.Model.IFPUG;
using Asistente.Model.IFPUG.MeasureUtilities;
using Asistente.Model.Representation;
using Asistente.Serialization;

namespace Asistente.Test
{
    /// <summary>
    /// The IFPUG and COSMIC measures of a small application, through the ViewModel's updates.
    /// </summary>
    [TestClass]
    public class MeasureTest
    {
        /// <summary>
        /// A New use case on Client, auditable and showing messages, whose form cascades to Product
        /// and chooses a Product from a drop-down; and a List use case that reports Product. The
        /// clock stands at 1:30:36.
        /// </summary>
        private ViewModel NewMeasuredViewModel()
        {
            // Numerator is shared by every test, and resetting it makes the numbered names
            // asserted below, such as List1, New1 and Control3, come out the same whatever ran
            // before.
            Numerator.Instance.Reset();
            var viewModel = new ViewModel();
            // PlayPause stops the clock, which runs from construction, so the time set next stays
            // at 1:30:36 while the measures read it.
            viewModel.PlayPause();
            viewModel.Hour = 1;
            viewModel.Minutes = 30;
            viewModel.Seconds = 36;
            var client = viewModel.App.NewEntity("Client");
            client.IsMaintained = true;
            var product = viewModel.App.NewEntity("Product");
            // List is added before New, so UseCases[0] is List1 and UseCases[1] is New1 in the
            // tests that index them.
            viewModel.NewUseCase(product, UseCasePattern.List);
            viewModel.NewUseCase(client, UseCasePattern.New);
            // The selected use case is the New one just made, and these two flags add the message
            // and auditing counts asserted below.
            viewModel.SelectedUseCase.DisplayMessage = true;
            viewModel.SelectedUseCase.Auditable = true;
            // The New pattern's first panel is cast to EditablePanel to reach its cascade list and
            // NewControl; it is Form1 on Client, as the Move line for Control3 shows.
            var form = (EditablePanel)viewModel.SelectedUseCase.Screens[0].Panels[0];
            form.UpdatesDeletesCascade.Add(product);
            // The chooser, quantity 1, lists Product through a Query; it is measured on its own as
            // Control3, an EQ, besides adding to New1's DETs.
            form.NewControl(ControlPattern.DropDownChooser, 1).DataGroup = new Query(new List<Entity> { product });
            return viewModel;
        }

        [TestMethod]
        public void UpdateIfpugSizesTheApplication()
        {
            var viewModel = NewMeasuredViewModel();
            // UpdateIfpug leaves the measured model in IfpugRepresentation and the total in
            // App.IfpugSize.
            viewModel.UpdateIfpug();
            var model = (IfpugModel)viewModel.IfpugRepresentation;

            // New1: 5 inputs, a drop-down, 3 for auditing and 1 for messages; Client and Product.
            CollectionAssert.AreEqual(new[] { "\tList1\t\tEQ\t5\t1\t3", "\tNew1\t\tEI\t10\t2\t4" },
                model.TransformedUseCases.Select(useCase => useCase.ToString()).ToArray());
            // Rows read name, an empty field, type, DETs, FTRs or RETs, and weight; the empty
            // field comes from the function's own text starting with a tab, and the drop-down is
            // an EQ of 2 DETs and 1 FTR worth 3.
            Assert.AreEqual("\tControl3\t\tEQ\t2\t1\t3", model.TransformedControls.Single().ToString());
            // Client has IsMaintained set and becomes an ILF; Product, without it, becomes an EIF
            // with no DETs.
            CollectionAssert.AreEqual(new[] { "\tClient\t\tILF\t6\t1\t7", "\tProduct\t\tEIF\t0\t1\t5" },
                model.TransformedEntities.Select(entity => entity.ToString()).ToArray());
            // The total is the sum of the last columns: 3 + 4 for the use cases, 3 for the
            // control, 7 + 5 for the entities.
            Assert.AreEqual(22, viewModel.App.IfpugSize);

            var summary = model.ToString();
            StringAssert.Contains(summary, "Total size: 22 UFP");
            StringAssert.Contains(summary, "Total time: 1:30:36");
            // The count 3 covers the two use cases and the drop-down control; the text has to
            // match the summary's wording exactly.
            StringAssert.Contains(summary, "Number of transacctional functions identified: 3");
            var html = model.ToHtml();
            StringAssert.Contains(html, "<tr><td>New1</td><td>EI</td><td>10</td><td>2</td><td>4</td></tr>");
            StringAssert.Contains(html, "<tr><td>Client</td><td>ILF</td><td>6</td><td>1</td><td>7</td></tr>");
            // The last cell of the total row, 10, equals 3 + 4 + 3, the weights of the
            // transactional rows, not the 22 of the whole application.
            StringAssert.Contains(html, "<tr><td>Total</td><td></td><td></td><td>3</td><td>10</td></tr>");
        }

        [TestMethod]
        public void OverwrittenIfpugMeasuresTakeThePlaceOfDerivedOnes()
        {
            var viewModel = NewMeasuredViewModel();
            // With OverwrittenMeasuresIfpug set, the type, DETs and FTRs given here are measured
            // in place of those List1's screens give.
            var list = viewModel.App.UseCases[0];
            list.OverwrittenMeasuresIfpug = true;
            list.Type = TransactionalFunctionType.Eo;
            list.Dets = 20;
            list.Ftrs = 4;
            // Entities[1] is Product; OverwrittenMeasures does the same for an entity, with RETs
            // in place of FTRs.
            var product = viewModel.App.Entities[1];
            product.OverwrittenMeasures = true;
            product.Dets = 51;
            product.Rets = 6;
            viewModel.UpdateIfpug();
            // List1 becomes a high EO (7) and Product a high EIF (10): 22 - 3 - 5 + 7 + 10.
            Assert.AreEqual(31, viewModel.App.IfpugSize);
        }

        [TestMethod]
        public void IfpugWeightsFollowTheComplexityBands()
        {
            // The first argument is DETs and the second FTRs or RETs; for example EiMeasure goes
            // from 4 to 6 as DETs pass from 15 to 16 with 2 FTRs.
            var manager = IfpugMeasureManager.Instance;
            // Each pair of neighbours crosses one band limit of DETs or of FTRs / RETs.
            CollectionAssert.AreEqual(new[] { 3, 4, 4, 6, 3, 6 },
                new[] { manager.EiMeasure(4, 2), manager.EiMeasure(5, 2), manager.EiMeasure(15, 2), manager.EiMeasure(16, 2), manager.EiMeasure(5, 1), manager.EiMeasure(5, 3) });
            // For an EO with 6 DETs, 3 FTRs keep the weight of 2 FTRs, 5, and only 4 FTRs reach 7.
            CollectionAssert.AreEqual(new[] { 4, 5, 5, 7, 4, 5, 7 },
                new[] { manager.EoMeasure(5, 2), manager.EoMeasure(6, 2), manager.EoMeasure(19, 2), manager.EoMeasure(20, 2), manager.EoMeasure(6, 1), manager.EoMeasure(6, 3), manager.EoMeasure(6, 4) });
            // EQ weights are 3, 4 and 6, and either 20 DETs or 4 FTRs with 6 DETs give the
            // highest.
            CollectionAssert.AreEqual(new[] { 3, 4, 6, 6 },
                new[] { manager.EqMeasure(5, 2), manager.EqMeasure(6, 2), manager.EqMeasure(20, 2), manager.EqMeasure(6, 4) });
            // ILF weights are 7, 10 and 15, with DET limits between 19 and 20 and between 50 and
            // 51, and RET limits between 1 and 2 and between 5 and 6.
            CollectionAssert.AreEqual(new[] { 7, 10, 10, 15, 7, 10, 15 },
                new[] { manager.IlfMeasure(19, 2), manager.IlfMeasure(20, 2), manager.IlfMeasure(50, 2), manager.IlfMeasure(51, 2), manager.IlfMeasure(20, 1), manager.IlfMeasure(20, 5), manager.IlfMeasure(20, 6) });
            // EIF weights are 5, 7 and 10 on the same limits as the ILF.
            CollectionAssert.AreEqual(new[] { 5, 7, 10, 10 },
                new[] { manager.EifMeasure(19, 2), manager.EifMeasure(20, 2), manager.EifMeasure(51, 2), manager.EifMeasure(20, 6) });
        }

        [TestMethod]
        public void EntityCountsItsControlsOnceAndTheDetailsOfItsMasterDetails()
        {
            var viewModel = NewMeasuredViewModel();
            var client = viewModel.App.Entities[0];
            // The new screen goes to New1, the selected use case, and its master-detail gets a
            // form on Client as master.
            viewModel.NewScreen();
            viewModel.NewMasterDetail();
            viewModel.NewMaster("Form");
            viewModel.SelectedEditablePanel.Entity = client;
            // A control already counted under its name, and a filter, add no DETs.
            viewModel.SelectedEditablePanel.Controls.Add(viewModel.App.UseCases[1].Screens[0].Panels[0].Controls[0]);
            // The filter detail also shows Client, and NewControlEditablePanel adds its control to
            // this filter, the selected editable panel.
            viewModel.NewDetail("Filter");
            viewModel.SelectedEditablePanel.Entity = client;
            viewModel.NewControlEditablePanel();
            // The grid detail is left with no entity.
            viewModel.NewDetail("Grid");
            viewModel.UpdateIfpug();
            var transformed = ((IfpugModel)viewModel.IfpugRepresentation).TransformedEntities[0];
            // Client keeps the 6 DETs it has in UpdateIfpugSizesTheApplication, while the
            // master-detail raises its RETs from 1 to 2 and is recorded in MasterDetailRet.
            Assert.AreEqual(6, transformed.DataFunction.Det);
            Assert.AreEqual(2, transformed.DataFunction.Ret);
            CollectionAssert.AreEqual(new[] { viewModel.SelectedMasterDetail }, client.MasterDetailRet);
        }

        [TestMethod]
        public void UpdateCosmicCountsTheDataMovements()
        {
            var viewModel = NewMeasuredViewModel();
            viewModel.UpdateCosmic();
            var model = (CosmicModel)viewModel.CosmicRepresentation;
            // 13 is New1's 11 data movements plus List1's 2.
            Assert.AreEqual(13, viewModel.App.CosmicSize);

            var summary = model.ToString();
            StringAssert.Contains(summary, "Elapsed time: 1:30:36");
            // New1: an Exit for messages, one movement of each kind for auditing, a Write and a
            // Read of Client and of Product, an Entry for the form and an Exit for the drop-down.
            StringAssert.Contains(summary, "Functional Process: FP - New1 Size: 11");
            StringAssert.Contains(summary, "Functional Process: FP - List1 Size: 2");
            // The drop-down's interest object is named by its panel and control, Form1 and
            // Control3.
            StringAssert.Contains(summary, "Move: Exit - Interest Object: Form1-Control3");
            StringAssert.Contains(model.ToHtml(), "<td>FP - New1</td><td>11</td>");

            // GetTempFileName creates an empty file, so ExportAsXls writes over an existing file,
            // which is deleted once read.
            var file = Path.GetTempFileName();
            model.ExportAsXls(file);
            var xls = File.ReadAllText(file);
            File.Delete(file);
            // The spreadsheet text separates each label from its value with a tab.
            StringAssert.Contains(xls, "Total size: \t13");
            StringAssert.Contains(xls, "Functional Process: \tFP - List1\t Size: 2");
            // A file that can't be written is reported to the caller.
            Assert.ThrowsException<IOException>(() => model.ExportAsXls(Path.Combine(file, "missing", "summary.xls")));

            // The clock may pass a day.
            viewModel.Hour = 25;
            // Hour is not wrapped at 24, and the next UpdateCosmic reads the new time.
            viewModel.UpdateCosmic();
            StringAssert.Contains(viewModel.CosmicRepresentation.ToString(), "Elapsed time: 25:30:36");
            StringAssert.Contains(((CosmicModel)viewModel.CosmicRepresentation).ToHtml(), "Elapsed time: 25:30:36");
        }

        [TestMethod]
        public void OverwrittenCosmicCountsReplaceTheDerivedMovements()
        {
            var viewModel = NewMeasuredViewModel();
            var list = viewModel.App.UseCases[0];
            list.OverwrittenMeasuresCosmic = true;
            list.Entries = 2;
            list.Exits = 1;
            list.Reads = 1;
            // Update runs both measures; List1's 2 derived movements become the 4 given above, so
            // the total is 11 + 4 = 15.
            viewModel.Update();
            Assert.AreEqual(15, viewModel.App.CosmicSize);
            // The overwritten movements are named by kind and number, so the second of the two
            // entries shows as Entry2.
            StringAssert.Contains(viewModel.CosmicRepresentation.ToString(), "Move: Entry - Interest Object: overwrited Entry2");
        }

        [TestMethod]
        public void CosmicRulesForFiltersCascadesAndRepeatedReads()
        {
            Numerator.Instance.Reset();
            // The application is built without a ViewModel, and CosmicConverter is called on it
            // directly after each change.
            var app = new Application();
            var client = app.NewEntity("Client");
            var order = app.NewEntity("Order");
            var screen = app.NewUseCase(UseCasePattern.Empty).NewScreen();
            // A filter gets its Exit only while another panel of its entity has no output control.
            var filter = screen.NewFilter();
            filter.Entity = client;
            var grid = screen.NewGrid();
            grid.Entity = client;
            grid.NewControl(ControlPattern.PlainTextOutput, 1);
            // A logic delete reads and writes no cascade entity.
            var delete = app.NewUseCase(UseCasePattern.LogicDelete, order);
            ((EditablePanel)delete.Screens[0].Panels[0]).UpdatesDeletesCascade.Add(client);
            var summary = CosmicConverter.Instance.Convert(app).ToString();
            // With the grid showing Client through an output control, the filter gets no Exit and
            // Empty1 comes to 3.
            StringAssert.Contains(summary, "FP - Empty1 Size: 3");
            // LogicDelete1 comes to 3 even though Client is in its cascade list.
            StringAssert.Contains(summary, "FP - LogicDelete1 Size: 3");

            // Once the grid's only control is an input, the filter on Client gets its Exit and
            // Empty1 grows by 1.
            grid.Controls[0].ControlPattern = ControlPattern.PlainTextInput;
            StringAssert.Contains(CosmicConverter.Instance.Convert(app).ToString(), "FP - Empty1 Size: 4");

            // A filter detail gets no Exit from a detail that has no entity yet.
            var masterDetail = app.NewUseCase(UseCasePattern.Empty).NewScreen().NewMasterDetail();
            masterDetail.NewMasterFilter().Entity = client;
            masterDetail.NewDetailFilter().Entity = order;
            masterDetail.NewDetailGrid();
            // Empty2 comes to 3 with the master filter on Client, the detail filter on Order and
            // the detail grid left empty.
            StringAssert.Contains(CosmicConverter.Instance.Convert(app).ToString(), "FP - Empty2 Size: 3");

            // A read of an object already read as part of another is not counted again.
            var process = new FunctionalProcess("FP");
            process.AddReadMovement(new InterestObject("Order - Client"));
            process.AddReadMovement(new InterestObject("Client"));
            process.AddEntryMovement(new InterestObject("Order - Client"));
            process.AddEntryMovement(new InterestObject("Client"));
            // The Read of Client is dropped because Order - Client was read first, while both
            // Entries count: 1 Read + 2 Entries = 3.
            Assert.AreEqual(3, process.Measure());
        }

        [TestMethod]
        public void SaveHtmlWritesTheResultToTheFile()
        {
            var viewModel = NewMeasuredViewModel();
            // Update fills both representations before their HTML is joined.
            viewModel.Update();
            var file = Path.GetTempFileName();
            var html = ((IfpugModel)viewModel.IfpugRepresentation).ToHtml() + ((CosmicModel)viewModel.CosmicRepresentation).ToHtml();
            Serializer.Instance.SaveHTML(html, file);
            // SaveHTML writes the string unchanged, so reading the file back gives exactly the
            // same text.
            Assert.AreEqual(html, File.ReadAllText(file));
            File.Delete(file);
        }
    }
}
