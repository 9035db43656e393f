/*
 * Represents a data group element that holds only a settable name.
 */
using Asistente.Model.General;

namespace Asistente.Model.Representation{
	public class DataGroup : IElement {
		private string name;

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public DataGroup() {
		}
	}
}
