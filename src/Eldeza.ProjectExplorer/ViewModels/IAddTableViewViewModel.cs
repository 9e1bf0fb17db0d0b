using Eldeza.ProductCategorization.Data;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The table profile chosen in the add table view window.
/// </summary>
public interface IAddTableViewViewModel
{
	CategorizedProduct? SelectedProfile { get; }
}
