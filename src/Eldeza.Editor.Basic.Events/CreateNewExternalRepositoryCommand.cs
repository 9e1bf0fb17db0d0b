/*
 * A fallible repository command that holds the lifetime and path needed to create a new external
 * repository. Its result is a descriptor with write access to that repository.
 */
using Eldeza.Container;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events;

public sealed class CreateNewExternalRepositoryCommand : IFallibleRepositoryCommand<ExternalWriteAccessRepositoryDescriptor>
{
    public CreateNewExternalRepositoryCommand(ILifetime lifetime, string repositoryPath)
    {
        // Both arguments throw when null, so Lifetime and RepositoryPath are never null
        // afterwards. An empty path string is not rejected here.
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(repositoryPath);
        Lifetime = lifetime;
        RepositoryPath = repositoryPath;
    }

    public string Name
    {
        get
        {
            return Strings.CreateNewExternalRepositoryForReadWriteCommand;
        }
    }

    public ILifetime Lifetime
    {
        get;
    }

    public string RepositoryPath
    {
        get;
    }
}
