using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.Project
{
    /// <summary>
    ///     Contains information about changed project life-time.
    /// </summary>
    public sealed class ProjectLifetimeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Pass null when the project has been closed. A non-null location means that project is
        /// now open.
        /// </summary>
        public ProjectLifetimeChangedEventArgs(IProjectLocation? projectLocation)
        {
            ProjectLocation = projectLocation;
        }

        /// <summary>
        ///     Returns the <see cref="IProjectLocation" /> of the opened project, or <c>null</c> when no project is open.
        /// </summary>
        public IProjectLocation? ProjectLocation { get; }
    }
}
