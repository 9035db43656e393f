namespace Asistente.Model.Representation
{
    /// <summary>
    /// Simple use cases show the master entity alone; Complex ones add a grid for the detail.
    /// </summary>
    public enum UseCaseComplexity
    {
        Simple,
        Complex
    }
}
