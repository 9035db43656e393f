/*
 * Abstract panel that only adds a settable DataGroup, of which a Query is one kind.
 */
namespace Asistente.Model.Representation
{
	public abstract class ReadOnlyPanel : Panel
	{
        private DataGroup dataGroup;

        public DataGroup DataGroup
        {
            get { return dataGroup; }
            set { dataGroup = value; }
        }
	}
}
