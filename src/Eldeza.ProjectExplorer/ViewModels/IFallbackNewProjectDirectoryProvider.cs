namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Gives the folder a new project goes to when the user has chosen none yet.
/// </summary>
public interface IFallbackNewProjectDirectoryProvider
{
	string Provide();
}
