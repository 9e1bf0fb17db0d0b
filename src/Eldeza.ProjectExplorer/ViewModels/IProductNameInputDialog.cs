namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Asks the user for a product name in a modal dialog.
/// </summary>
public interface IProductNameInputDialog
{
	/// <summary>
	/// Shows the dialog; <see langword="true"/> when the user confirms the name.
	/// </summary>
	bool TryGetProductName(string windowTitle, out string productName);
}
