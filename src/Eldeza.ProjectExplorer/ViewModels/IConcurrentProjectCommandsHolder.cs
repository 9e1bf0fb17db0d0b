using Eldeza.ProjectExplorer.ViewModels.Commands;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The project explorer's new, close and open project commands, one of each for the application.
/// </summary>
public interface IConcurrentProjectCommandsHolder
{
    INewProjectCommand NewProjectCommand { get; }

    ICloseProjectCommand CloseProjectCommand { get; }

    IBrowseProjectCommand OpenProjectCommand { get; }
}
