namespace Asistente
{
    /// <summary>
    /// Holds the entities offered for single selection. It fills its list as the multiple
    /// selection does; the dialog's radio buttons let only one stay checked.
    /// </summary>
    public class SingleEntitySelectionViewModel : MultipleEntitySelectionViewModel
    {
    }
}
