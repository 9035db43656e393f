/*
 * Defines the WPF application class, whose constructor adds nothing to the base Application setup.
 */
using System.Windows;

namespace Asistente {
	public partial class App : Application {
		public App() {
		}
	}
}
