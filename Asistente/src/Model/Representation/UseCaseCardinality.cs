namespace Asistente.Model.Representation
{
    /// <summary>
    /// One shows the master entity in a form, Many in a grid.
    /// </summary>
    public enum UseCaseCardinality
    {
        One,
        Many
    }
}
