namespace Asistente.Model.Representation
{
    /// <summary>
    /// TwoPanels adds a grid that lists the master entity.
    /// </summary>
    public enum UseCaseLayout
    {
        OnePanel,
        TwoPanels
    }
}
