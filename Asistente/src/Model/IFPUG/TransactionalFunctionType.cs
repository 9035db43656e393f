namespace Asistente.Model.IFPUG
{
    /// <summary>
    /// External input, external output and external inquiry.
    /// </summary>
    public enum TransactionalFunctionType
    {
        Ei,
        Eo,
        Eq
    }
}
