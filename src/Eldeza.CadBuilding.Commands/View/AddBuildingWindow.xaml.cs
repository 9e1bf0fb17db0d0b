/*
 * Code-behind for the add-building dialog: it rejects a null view model and makes it the window's
 * data context.
 */
using System.Windows;

using Prisarix.Common.Guard;

using Eldeza.CadBuilding.Commands.ViewModels;

namespace Eldeza.CadBuilding.Commands.View
{
	/// <summary>
	/// Interaction logic for AddBuildingWindow.xaml
	/// </summary>
	public sealed partial class AddBuildingWindow : Window
	{
		public AddBuildingWindow(IConcurrentAddBuildingViewModel addBuildingViewModel)
		{
			addBuildingViewModel.ThrowIfArgumentNull();
			// Set before InitializeComponent so bindings in the markup resolve against the view
			// model as soon as it loads.
			DataContext = addBuildingViewModel;
			InitializeComponent();
		}
	}
}
