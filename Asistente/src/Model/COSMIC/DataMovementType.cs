namespace Asistente.Model.COSMIC
{
    /// <summary>
    /// The four COSMIC data movements, each worth 1 CFP.
    /// </summary>
    public enum DataMovementType
    {
        Entry,
        Exit,
        Read,
        Write
    }
}
