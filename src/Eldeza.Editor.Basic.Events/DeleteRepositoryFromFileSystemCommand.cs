/*
 * A fallible repository command that names a repository to delete from the file system by its
 * project location and name, and yields no output.
 */
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events;

public sealed class DeleteRepositoryFromFileSystemCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public DeleteRepositoryFromFileSystemCommand(ProjectLocation repositoryLocation, string repositoryName)
    {
        // A null name or location throws before any property is set, and the name is checked
        // first.
        Guard.ThrowIf.Argument.IsNull(repositoryName);
        Guard.ThrowIf.Argument.IsNull(repositoryLocation);
        RepositoryLocation = repositoryLocation;
        RepositoryName = repositoryName;
    }

    public string Name
    {
        get
        {
            return Strings.DeleteRepositoryFromFileSystemCommand;
        }
    }

    public string RepositoryName
    {
        get;
    }

    public ProjectLocation RepositoryLocation
    {
        get;
    }
}
