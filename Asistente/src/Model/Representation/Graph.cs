/*
 * A read-only panel that also holds a parameter count, which Clone copies along with Name and
 * DataGroup.
 */
namespace Asistente.Model.Representation
{
    public class Graph : ReadOnlyPanel
    {
        public int Parameters { get; set; } // cantidad de paramentros

        public override Panel Clone()
        {
            return new Graph { Name = Name, DataGroup = DataGroup, Parameters = Parameters };
        }
    }
}
