using Asistente.Model.IFPUG;

namespace Asistente.Model.General
{
    /** <summary>
     * Do not use it in client side (e.g. UI or Console). Use for internal communication between model classes.
     * </summary>
    */
    interface IfpugConvertible
    {
        IMeasurable ConvertToIfpugModel(Asistente.Model.IFPUG.IfpugModel measurementModel);
    }

    /// <summary>
    /// Anything that can report its size as a single integer.
    /// </summary>
    public interface IMeasurable
    {
        int Measure();
    }
}
