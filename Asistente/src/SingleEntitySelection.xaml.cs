/*
 * WPF dialog for picking one entity of an application. The view model comes from the "viewModel"
 * ObjectDataProvider resource, and ShowModal fills it with the app's entities, shows the window
 * modally and returns the first checked entity.
 */
using System.Linq;
using System.Windows;
using Asistente.Model.Representation;
using Application = Asistente.Model.Representation.Application;

namespace Asistente
{
	public partial class SingleEntitySelection
	{
		private readonly SingleEntitySelectionViewModel viewModel;

		public SingleEntitySelection()
		{
			InitializeComponent();

			var objectDataProvider = Resources["viewModel"] as System.Windows.Data.ObjectDataProvider;
			viewModel = objectDataProvider != null ? objectDataProvider.ObjectInstance as SingleEntitySelectionViewModel : null;
		}

		private void PopulateEntities(Application app)
		{
			if (viewModel != null)
			{
				viewModel.PopulateEntities(app);
			}
		}

		private Entity GetSelectedEntity()
		{
			return viewModel.Entities.FirstOrDefault(entity => entity.IsChecked);
		}

		public static Entity ShowModal(Application app)
		{
			var dialog = new SingleEntitySelection();
			dialog.PopulateEntities(app);

			var result = dialog.ShowDialog();
			// A null result is treated like OK; only an explicit false from Cancel returns null,
			// and with nothing checked FirstOrDefault also gives null.
			if (result == null || (bool)result)
			{
				return dialog.GetSelectedEntity();
			}

			return null;
		}

		/// <summary>
		/// Setting DialogResult on the modal window closes it and becomes the value ShowDialog
		/// returns.
		/// </summary>
		private void ButtonOkClick(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		private void ButtonCancelClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}
	}
}
