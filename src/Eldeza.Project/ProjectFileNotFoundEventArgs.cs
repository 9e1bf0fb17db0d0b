/*
 * Carries the location of a project file that was not found; the location is never null.
 */
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.Project
{
    public sealed class ProjectFileNotFoundEventArgs : EventArgs
    {
        public ProjectFileNotFoundEventArgs(IProjectLocation projectLocation)
        {
            Guard.ThrowIf.Argument.IsNull(projectLocation);
            ProjectLocation = projectLocation;
        }

        public IProjectLocation ProjectLocation { get; }
    }
}
