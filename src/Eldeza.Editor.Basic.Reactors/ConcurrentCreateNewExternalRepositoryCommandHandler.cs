/*
 * Creates a new external repository opened for write access by passing the command's lifetime and
 * repository path to the injected storage, then turns the storage result into a fallible command
 * output. On success the output carries the repository descriptor. On failure it carries a
 * localized message built from the storage's error text, so callers must inspect the output rather
 * than the boolean.
 */
using System;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils;

using Strings = Eldeza.Editor.Basic.Reactors.Resources.Strings;


namespace Eldeza.Editor.Basic.Reactors;

/// <summary>
/// One instance is shared within each lifetime scope tagged with the project lifetime tag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCreateNewExternalRepositoryCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ExternalWriteAccessRepositoryDescriptor>, CreateNewExternalRepositoryCommand>
{
    private readonly IConcurrentExternalRepositoryStorage _storage;


    #region constructors

    public ConcurrentCreateNewExternalRepositoryCommandHandler(IConcurrentExternalRepositoryStorage storage)
    {
        // Rejecting a null storage here means TryHandle can call it without checking again.
        Guard.ThrowIf.Argument.IsNull(storage, nameof(storage));

        _storage = storage;
    }
    #endregion

    #region IConcurrentCommandHandler<IFallibleCommandOutput<ExternalWriteAccessRepositoryDescriptor> ,CreateNewExternalRepositoryCommand>

    /// <inheritdoc />
    public Boolean TryHandle(CreateNewExternalRepositoryCommand input, out IFallibleCommandOutput<ExternalWriteAccessRepositoryDescriptor> output)
    {
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));

        // A storage failure still returns true; the error goes into the output instead.
        if (_storage.CreateNewRepositoryForWrite(input.Lifetime, input.RepositoryPath)
            .TryGetData(out ExternalWriteAccessRepositoryDescriptor repository, out String error))
        {
            output = FallibleCommandOutput.Success(repository);
            return true;
        }

        // The storage's error text is wrapped in a localized message instead of being passed on as
        // it is.
        output = FallibleCommandOutput.Fail<ExternalWriteAccessRepositoryDescriptor>(Strings.FailedToCreateExternalRepositoryForTheReason(error));

        // True means the command was handled, not that creation succeeded.
        return true;
    }
    #endregion
}
