namespace Asistente.Model.Representation
{
    /// <summary>
    /// The kind of a use case. UseCaseManager builds every pattern but CreateReadUpdateDelete, which
    /// only the COSMIC rules read.
    /// </summary>
    public enum UseCasePattern
    {
        WorkWith,
        View,
        New,
        LogicDelete,
        PhysicalDelete,
        Update,
        Search,
        Login,
        List,
        Configuration,
        PasswordChange,
        Empty,
        CreateReadUpdateDelete
    }
}
