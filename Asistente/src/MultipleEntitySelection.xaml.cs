/*
 * A modal dialog that lists an application's entities for checking and returns the checked ones.
 * ShowModal builds the dialog and fills its view model from the application. It then blocks until
 * the OK or Cancel handler sets DialogResult, and afterwards reads the IsChecked flags from that
 * same view model.
 */
namespace Asistente
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using Asistente.Model.Representation;
	using Application = Asistente.Model.Representation.Application;

	/// <summary>
	/// Interaction logic for MultipleEntitySelection.xaml
	/// </summary>
	public partial class MultipleEntitySelection : Window {
		public readonly MultipleEntitySelectionViewModel ViewModel;

		public MultipleEntitySelection() {
			InitializeComponent();
			var provider = Resources["viewModel"] as ObjectDataProvider;
			// ViewModel is null if the "viewModel" resource is not an ObjectDataProvider or holds
			// another type; PopulateEntities then does nothing.
			ViewModel = provider == null ? null : (provider.ObjectInstance as MultipleEntitySelectionViewModel);
		}

		private void PopulateEntities(Application app) {
			if (ViewModel != null) ViewModel.PopulateEntities(app);
		}

		private List<Entity> GetSelectedEntities() {
			var selectedEntities = new List<Entity>();
			selectedEntities.AddRange(ViewModel.Entities.Where(entity=>entity.IsChecked));
			return selectedEntities;
		}

		public static List<Entity> ShowModal(Application app) {
			var dialog = new MultipleEntitySelection();
			dialog.PopulateEntities(app);
			var result = dialog.ShowDialog();
			// A null result is handled like OK, so only an explicit false returns null.
			if (!result.HasValue || result.Value) {
				return dialog.GetSelectedEntities();
			}
			return null;
		}

		/// <summary>
		/// In WPF, setting DialogResult closes the window, and ShowDialog returns this value.
		/// </summary>
		private void ButtonOkClick(object sender, RoutedEventArgs e) { DialogResult = true; }

		private void ButtonCancelClick(object sender, RoutedEventArgs e) { DialogResult = false; }
	}
}
