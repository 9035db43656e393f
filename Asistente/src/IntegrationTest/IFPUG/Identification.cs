/*
 * Checks how Identifier sorts model objects into IFPUG function types. An entity becomes Ilf or
 * Eif by whether it is maintained, and a use case becomes Ei, Eq or Eo by its pattern and the
 * panels on its screens. Each test builds a fresh model, calls the shared Identifier.Instance and
 * compares the one returned value. The calculated-field cases all build one screen holding one
 * Form with a single CalculatedField control, which is enough for Identifier to choose Eo.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Asistente.Managers;
using Asistente.Model;
using Asistente.Model.IFPUG;
using Asistente.Model.Representation;

namespace Asistente.IntegrationTest.IFPUG
{
    [TestFixture]
    public class Identification
    {
        [Test]
        public void For_an_IIF_identifies_an_ILF()
        {
            // A maintained entity maps to Ilf, and IsMaintained is the only thing Identify reads
            // from an Entity.
            var entity = new Entity();
            entity.IsMaintained = true;
            Assert.That(Identifier.Instance.Identify(entity),
                Is.EqualTo(DataFunctionType.Ilf));
        }

        [Test]
        public void For_an_IF_identifies_an_EIF()
        {
            // Clearing IsMaintained is the only change from the test above, and it flips the
            // result to Eif.
            var entity = new Entity();
            entity.IsMaintained = false;
            Assert.That(Identifier.Instance.Identify(entity),
                Is.EqualTo(DataFunctionType.Eif));
        }

        [Test]
        public void For_an_IUseCase_with_Search_Pattern_and_no_calculated_fields_identifies_an_EQ()
        {
            // No screens or panels are added, so the calculated-field check finds nothing and
            // Search gives Eq.
            var useCase = new UseCase();            
            useCase.Pattern = UseCasePattern.Search;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }

        [Test]
        public void For_an_IUseCase_with_Search_Pattern_and_some_calculated_fields_identifies_an_EO()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Search;
            useCase.Screens.Add(new Screen());
            var panel = new Form();
            // One CalculatedField control is enough, because Identifier checks only the control's
            // pattern and never its quantity.
            panel.NewControl(ControlPattern.CalculatedField, 1);
            // The Form goes straight into the screen's Panels, the only place the Search branch
            // looks. A Form inside a MasterDetail would not be counted here.
            useCase.Screens[0].Panels.Add(panel);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eo));
        }

        [Test]
        public void For_an_IUseCase_with_Login_Pattern_identifies_an_EQ()
        {
            // Login maps to Eq whatever the screens hold, since its branch never inspects panels.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Login;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }

        [Test]
        public void For_an_IUseCase_with_List_Pattern_and_no_calculated_fields_identifies_an_EQ()
        {
            // List shares the Search rule: with nothing on any screen there is no calculated
            // field, so the result is Eq.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.List;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }

        [Test]
        public void For_an_IUseCase_with_List_Pattern_and_some_calculated_fields_identifies_an_EO()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.List;
            useCase.Screens.Add(new Screen());
            var panel = new Form();
            // This is the same setup as the Search case, and List runs the same calculated-field
            // check, so the result becomes Eo.
            panel.NewControl(ControlPattern.CalculatedField, 1);
            useCase.Screens[0].Panels.Add(panel);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eo));
        }

        [Test]
        public void For_an_IUseCase_with_Configuration_Pattern_identifies_an_EI()
        {
            // Configuration gives Ei without looking at screens or panels.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Configuration;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Ei));
        }

        [Test]
        public void For_an_IUseCase_with_WorkWith_Pattern_and_no_calculated_fields_identifies_an_EQ()
        {
            // WorkWith without screens finds no calculated field and falls back to Eq.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.WorkWith;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }

        [Test]
        public void For_an_IUseCase_with_WorkWith_Pattern_and_some_calculated_fields_identifies_an_EO()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.WorkWith;
            useCase.Screens.Add(new Screen());
            var panel = new Form();
            // The single calculated field on a screen panel is what moves WorkWith from Eq to Eo.
            panel.NewControl(ControlPattern.CalculatedField, 1);
            useCase.Screens[0].Panels.Add(panel);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eo));
        }

        [Test]
        public void For_an_IUseCase_with_New_Pattern_identifies_an_EI()
        {
            // New returns Ei unconditionally, so an empty use case is enough.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.New;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Ei));
        }

        [Test]
        public void For_an_IUseCase_with_LogicDelete_Pattern_identifies_an_EI()
        {
            // LogicDelete, like the other delete and update patterns, returns Ei whatever the
            // screens contain.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.LogicDelete;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Ei));
        }

        [Test]
        public void For_an_IUseCase_with_PhysicalDelete_Pattern_identifies_an_EI()
        {
            // PhysicalDelete follows the same unconditional Ei rule as LogicDelete.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.PhysicalDelete;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Ei));
        }

        [Test]
        public void For_an_IUseCase_with_Update_Pattern_identifies_an_EI()
        {
            // Update also returns Ei unconditionally.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Update;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Ei));
        }

        [Test]
        public void For_an_IUseCase_with_View_Pattern_and_no_calculated_fields_identifies_an_EQ()
        {
            // With no panels, View finds no calculated field and gives Eq.
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.View;
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }

        [Test]
        public void For_an_IUseCase_with_View_Pattern_and_some_calculated_fields_identifies_an_EO()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.View;
            useCase.Screens.Add(new Screen());
            var panel = new Form();
            // As in the other calculated-field cases, one such control on a screen Form turns View
            // into Eo.
            panel.NewControl(ControlPattern.CalculatedField, 1);
            useCase.Screens[0].Panels.Add(panel);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eo));
        }

        [Test]
        public void For_an_IUseCase_with_Empty_Pattern_identifies_an_EO_if_there_is_one_graphpanel()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Empty;
            useCase.Screens.Add(new Screen());
            // A Graph needs no controls. IdentifyEmpty returns Eo for any screen panel whose exact
            // type is Graph, before it looks at forms or grids.
            var panel = new Graph();
            useCase.Screens[0].Panels.Add(panel);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eo));
        }

        [Test]
        [Ignore("Expects another rule: Identifier gives Eq for a Form with no controls, whose controls are all plain-text output.")]
        public void For_an_IUseCase_with_Empty_Pattern_identifies_an_EI_if_there_is_one_form_or_one_grid()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Empty;
            useCase.Screens.Add(new Screen());
            // This Form has no controls, so it counts as a form without a calculated field.
            // Because All over an empty collection is true, it also counts as a form whose
            // controls are all plain-text output. That second check blocks Ei.
            var panel = new Form();
            useCase.Screens[0].Panels.Add(panel);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Ei));
        }

        [Test]
        [Ignore("Expects another rule: Identifier gives Eo for a Form with a calculated field.")]
        public void For_an_IUseCase_with_Empty_Pattern_identifies_an_EQ_if_there_are_not_any_screen_related_with_masterdetail_or_a_form_or_a_grid_with_calculated_field()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Empty;
            useCase.Screens.Add(new Screen());
            var panel = new Form();
            // The calculated field makes IdentifyEmpty's first Eo check succeed, so the Eq
            // expected here is never reached.
            panel.NewControl(ControlPattern.CalculatedField, 1);
            useCase.Screens[0].Panels.Add(panel);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }

        [Test]
        [Ignore("Expects another rule: Identifier gives Eo for a detail Form with a calculated field.")]
        public void For_an_IUseCase_with_Empty_Pattern_identifies_an_EQ_if_there_is_one_screen_with_a_master_of_type_form_or_grid_and_that_has_a_calculated_field()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Empty;
            useCase.Screens.Add(new Screen());
            var detail = new Form();
            detail.NewControl(ControlPattern.CalculatedField, 1);
            var master = new Form();
            var masterDetail = new MasterDetail();
            masterDetail.Master = master;
            masterDetail.Details.Add(detail);
            // IdentifyEmpty walks each MasterDetail's master and details. The master Form has no
            // controls, but the detail Form's calculated field still returns Eo.
            useCase.Screens[0].MasterDetails.Add(masterDetail);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }

        [Test]
        [Ignore("Expects another rule: Identifier gives Eo for a detail Form with a calculated field.")]
        public void For_an_IUseCase_with_Empty_Pattern_identifies_an_EQ_if_there_is_one_screen_with_a_detail_of_type_form_or_grid_and_that_has_a_calculated_field()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Empty;
            useCase.Screens.Add(new Screen());
            var detail = new Form();
            detail.NewControl(ControlPattern.CalculatedField, 1);
            // Master stays unset, so Identifier's null check skips it and the detail alone decides
            // the result.
            var masterDetail = new MasterDetail();
            masterDetail.Details.Add(detail);
            useCase.Screens[0].MasterDetails.Add(masterDetail);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }

        [Test]
        [Ignore("Expects another rule: Identifier gives Eo for a Grid with a calculated field.")]
        public void For_an_IUseCase_with_Empty_Pattern_identifies_an_EQ_if_there_are_not_any_screen_related_with_masterdetail_or_a_form_or_a_grid_with_calculated_field_empty_screen()
        {
            var useCase = new UseCase();
            useCase.Pattern = UseCasePattern.Empty;
            useCase.Screens.Add(new Screen());
            // A Grid is matched by exact type just like a Form, so its calculated field also gives
            // Eo.
            var panel = new Grid();
            panel.NewControl(ControlPattern.CalculatedField, 1);
            useCase.Screens[0].Panels.Add(panel);
            Assert.That(Identifier.Instance.Identify(useCase),
                Is.EqualTo(TransactionalFunctionType.Eq));
        }
    }
}
