using Microsoft.VisualStudio.TestTools.UnitTesting;
using Asistente.Managers;

namespace Asistente.Test
{
    [TestClass]
    public class NumeratorTest
    {
        [TestMethod]
        public void TestGetName()
        {
            // Counters are kept per prefix: "UseCase" and "Screen" each start at 1 and advance on
            // their own. The shared Numerator is reset first, as other tests ask for those
            // prefixes too.
            Numerator.Instance.Reset();
            Assert.AreEqual<string>("UseCase1", Numerator.Instance.GetName("UseCase"));
            Assert.AreEqual<string>("Screen1", Numerator.Instance.GetName("Screen"));
            Assert.AreEqual<string>("UseCase2", Numerator.Instance.GetName("UseCase"));
            Assert.AreEqual<string>("Screen2", Numerator.Instance.GetName("Screen"));
        }
    }
}
