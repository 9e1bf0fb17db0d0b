using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.Project
{
    /// <summary>
    /// Creates, opens and closes the project; at most one project is open at a time.
    /// </summary>
    public interface IConcurrentProjectManager
    {
        /// <summary>
        /// Whether a project is open now.
        /// </summary>
        bool IsProjectOpen();

        /// <summary>
        /// Opens a newly created project and announces its creation.
        /// </summary>
        Task<ProjectManipulationResult> NewAsync(IProjectConfiguration projectConfiguration);

        /// <summary>
        /// Opens the project, closing the one open before.
        /// </summary>
        Task<ProjectManipulationResult> OpenAsync(IProjectConfiguration projectConfiguration);

        /// <summary>
        /// Closes the open project; throws <see cref="ProjectNotYetOpenException"/> when none is open.
        /// </summary>
        Task<ProjectManipulationResult> CloseAsync();

        /// <summary>
        /// Closes the open project; fails when none is open.
        /// </summary>
        Task<ProjectManipulationResult> CloseIfOpenAsync();
    }
}
