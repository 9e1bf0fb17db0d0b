using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.Project.Commands;

/// <summary>
/// Creates a project from a configuration, the remote collaboration project first when the
/// configuration asks for one.
/// </summary>
internal interface INewProjectCreator
{
    Task<ProjectManipulationResult> CreateProjectAsync(IProjectConfiguration projectConfiguration);
}
