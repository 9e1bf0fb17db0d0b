/*
 * Immutable project settings, built either from a directory plus a name or from a single full
 * path. Both constructors reject null, empty or whitespace text, then wrap the location in a
 * ProjectLocation. The flags and the optional collaboration and template settings are stored as
 * given; read-only defaults to false and the optional parts default to null.
 */
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container.ProjectScope
{
    public sealed class ProjectConfiguration : IProjectConfiguration
    {
        public const uint PathLengthOccupiedByProject = 105;

        public ProjectConfiguration(bool openExisting,
                                    string directory,
                                    string name,
                                    bool isReadOnly = false,
                                    ICollaborationProjectConfiguration? collaborationProjectConfiguration = null,
                                    IProjectLocation? templateProjectLocation = null)
        {
            // The guard receives the condition that must hold, and the text passed with it is used
            // as the failure description. Checking here stops invalid input before any property is
            // set.
            ThrowIf.Precondition.Failed(string.IsNullOrWhiteSpace(directory) == false, "string.IsNullOrWhiteSpace(directory)");
            ThrowIf.Precondition.Failed(string.IsNullOrWhiteSpace(name) == false, "string.IsNullOrWhiteSpace(name)");

            OpenExisting = openExisting;
            IsReadOnly = isReadOnly;
            CollaborationProjectConfiguration = collaborationProjectConfiguration;
            // ProjectLocation repeats these checks and combines directory and name into the full
            // path.
            ProjectLocation = new ProjectLocation(directory, name);
            TemplateProjectLocation = templateProjectLocation;
        }

        public ProjectConfiguration(bool openExisting,
                                    string fullPath,
                                    bool isReadOnly = false,
                                    ICollaborationProjectConfiguration? collaborationProjectConfiguration = null,
                                    IProjectLocation? templateProjectLocation = null)
        {
            // Only the full path is checked here. ProjectLocation then derives the directory and
            // throws if none can be taken from the path.
            ThrowIf.Precondition.Failed(string.IsNullOrWhiteSpace(fullPath) == false, "string.IsNullOrWhiteSpace(fullPath)");

            OpenExisting = openExisting;
            IsReadOnly = isReadOnly;
            CollaborationProjectConfiguration = collaborationProjectConfiguration;
            ProjectLocation = new ProjectLocation(fullPath);
            TemplateProjectLocation = templateProjectLocation;
        }

        public bool OpenExisting { get; }
        public bool IsReadOnly { get; }
        public IProjectLocation ProjectLocation { get; }
        public ICollaborationProjectConfiguration? CollaborationProjectConfiguration { get; }
        public IProjectLocation? TemplateProjectLocation { get; }
    }
}
