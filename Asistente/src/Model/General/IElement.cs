namespace Asistente.Model.General
{
    /// <summary>
    /// Marks the parts of an application model. Serializer hands every type that implements it to
    /// XmlSerializer, so members declared as a base type can hold any of them.
    /// </summary>
    public interface IElement
    {
    }
}
