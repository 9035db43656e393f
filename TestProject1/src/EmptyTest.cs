using Microsoft.VisualStudio.TestTools.UnitTesting;

using Asistente;
using System.IO;
using Asistente.Serialization;

namespace TestProject1
{
    /// <summary>
    /// Descripción resumida de EmptyTest
    /// </summary>
    [TestClass]
    public class EmptyTest
    {
        private TestContext testContextInstance;

        /// <summary>
        ///Obtiene o establece el contexto de las pruebas que proporciona
        ///información y funcionalidad para la serie de pruebas actual.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        [TestMethod]
        public void MeasureTestCases()
        {
            // Searches every subfolder of the shipped case folder, so nested XML files are included
            // too; an empty folder gives no iterations and the test passes.
            var files = Directory.GetFiles("Cases/", "*.xml", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                // Any exception from loading or recalculating ends the loop and fails the test, so
                // the files after the first failing case are not run.
                var app = new ViewModel { App = Serializer.Instance.Deserialize(file) };
                app.Update();
            }
        }
    }
}
