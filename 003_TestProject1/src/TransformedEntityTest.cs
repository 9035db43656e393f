using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TestProject1
{
    [TestClass]
    public class TransformedEntityTest
    {

        private TestContext testContextInstance;

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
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

        /// <summary>
        /// There are no assertions; the test passes as long as deserializing and Update throw no
        /// exception.
        /// </summary>
        [TestMethod]
        public void MeasureTest()
        {
            Asistente.ViewModel target = new Asistente.ViewModel();
            // The file is read from a fixed absolute path, so this test fails on any machine where
            // that XML case is missing.
            target.App = Asistente.Serialization.Serializer.Instance.Deserialize(@"C:\Documents and Settings\Usuario Ejemplo\Escritorio\Mediciones\Casos de prueba\CasoDePrueba1.xml");
            target.Update();
        }
    }
}
