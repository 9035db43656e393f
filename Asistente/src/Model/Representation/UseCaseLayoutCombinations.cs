namespace Asistente.Model.Representation
{
    /// <summary>
    /// Complexity, cardinality and layout in one value, as the window offers them.
    /// </summary>
    public enum UseCaseLayoutCombinations
    {
        SimpleOneOnePanel,
        SimpleOneTwoPanel,
        SimpleManyOnePanel,
        SimpleManyTwoPanel,
        ComplexOneOnePanel,
        ComplexOneTwoPanel,
        ComplexManyOnePanel,
        ComplexManyTwoPanel
    }
}
