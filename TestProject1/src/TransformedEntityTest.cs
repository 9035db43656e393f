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
            // The case file ships in Cases/ and is copied beside the test assembly.
            target.App = Asistente.Serialization.Serializer.Instance.Deserialize("Cases/CasoDePrueba1.xml");
            target.Update();
        }
    }
}
