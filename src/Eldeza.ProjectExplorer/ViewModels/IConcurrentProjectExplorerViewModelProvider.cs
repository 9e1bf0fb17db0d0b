namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Hands out the application's one project explorer view model.
/// </summary>
public interface IConcurrentProjectExplorerViewModelProvider
{
	IConcurrentProjectExplorerViewModel ProjectExplorerViewModel { get; }
}
