/*
 * Declares a single contract for types that produce a string form of themselves through Print.
 */
namespace Asistente.Model.General
{
    interface IPrintable
    {
        string Print();
    }
}
