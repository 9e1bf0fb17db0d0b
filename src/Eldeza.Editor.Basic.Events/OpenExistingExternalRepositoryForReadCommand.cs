/*
 * A fallible repository command that holds a lifetime and a file path for opening an existing
 * external repository read-only. Its result is a read-access descriptor for that repository.
 */
using Eldeza.Container;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events;

public sealed class OpenExistingExternalRepositoryForReadCommand : IFallibleRepositoryCommand<ExternalReadAccessRepositoryDescriptor>
{
    public OpenExistingExternalRepositoryForReadCommand(ILifetime externalRepositoryLifetime, string repositoryFilePath)
    {
        // A null lifetime or path throws. An empty path is not rejected, and whether the file
        // exists is not checked here.
        Guard.ThrowIf.Argument.IsNull(externalRepositoryLifetime);
        Guard.ThrowIf.Argument.IsNull(repositoryFilePath);
        ExternalRepositoryLifetime = externalRepositoryLifetime;
        RepositoryFilePath = repositoryFilePath;
    }

    public string Name
    {
        get
        {
            return Strings.OpenExistingExternalRepositoryForReadCommand;
        }
    }

    /// <summary>
    /// The caller supplies this lifetime, and the command only holds it.
    /// </summary>
    public ILifetime ExternalRepositoryLifetime { get; }

    public string RepositoryFilePath { get; }
}
