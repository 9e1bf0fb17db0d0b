/*
 * Carries the location of a project that NewAsync has just opened; the location is never null.
 */
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.Project
{
    public sealed class NewProjectCreatedEventArgs : EventArgs
    {
        public NewProjectCreatedEventArgs(IProjectLocation projectLocation)
        {
            Guard.ThrowIf.Argument.IsNull(projectLocation);
            ProjectLocation = projectLocation;
        }

        public IProjectLocation ProjectLocation { get; }
    }
}
