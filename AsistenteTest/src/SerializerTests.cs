/*
 * Builds a small Application with one entity named User and a Login use case for that entity, then
 * serializes the whole application to an XML file at a fixed path.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Asistente.Serialization;

namespace Asistente.Test
{
    [TestClass]
    public class SerializerTests
    {
        [TestMethod]
        [TestCategory("WindowsOnly")]
        public void TestSerializationAndDeserialization()
        {
            var app1 = new Model.Representation.Application();
            var user = new Model.Representation.Entity() { Name = "User" };

            app1.Entities.Add(user);

            var login = Managers.UseCaseManager.Instance.NewUseCase(Model.Representation.UseCasePattern.Login, user);
            app1.UseCases.Add(login);

            Serializer.Instance.Serialize(app1, @"C:\Temp\DemoSerialization.XML");
        }
    }
}
