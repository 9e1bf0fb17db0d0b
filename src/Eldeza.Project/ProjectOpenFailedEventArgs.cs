/*
 * Carries the location of a project whose opening threw InvalidProjectException; never null.
 */
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.Project
{
    public sealed class ProjectOpenFailedEventArgs : EventArgs
    {
        public ProjectOpenFailedEventArgs(IProjectLocation projectLocation)
        {
            Guard.ThrowIf.Argument.IsNull(projectLocation);
            ProjectLocation = projectLocation;
        }

        public IProjectLocation ProjectLocation { get; }
    }
}
