namespace Asistente.Model.IFPUG
{
    /// <summary>
    /// Internal logical file and external interface file.
    /// </summary>
    public enum DataFunctionType
    {
        Ilf,
        Eif
    }
}
