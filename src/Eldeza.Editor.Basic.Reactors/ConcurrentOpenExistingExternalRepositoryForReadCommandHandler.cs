/*
 * Opens an existing external repository file for reading through the external repository storage.
 * The storage's result becomes a fallible command output: the descriptor on success, or on failure
 * a localized message that embeds the storage's error text. No connection to the project
 * repository is opened.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils;

namespace Eldeza.Editor.Basic.Reactors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentOpenExistingExternalRepositoryForReadCommandHandler
        : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ExternalReadAccessRepositoryDescriptor>, OpenExistingExternalRepositoryForReadCommand>
    {
        private readonly IConcurrentExternalRepositoryStorage _storage;

        public ConcurrentOpenExistingExternalRepositoryForReadCommandHandler(IConcurrentExternalRepositoryStorage storage)
        {
            Guard.ThrowIf.Argument.IsNull(storage);

            _storage = storage;
        }

        public bool TryHandle(
            OpenExistingExternalRepositoryForReadCommand input,
            [MaybeNullWhen(false)] out IFallibleCommandOutput<ExternalReadAccessRepositoryDescriptor> output)
        {
            Guard.ThrowIf.Argument.IsNull(input);

            // The lifetime and file path come straight from the command and are passed on
            // unchanged.
            var openResult = _storage.OpenExistingRepositoryForRead(input.ExternalRepositoryLifetime, input.RepositoryFilePath);

            output = openResult.TryGetData(out var data, out var errorMessage)
                ? FallibleCommandOutput.Success(data)
                : FallibleCommandOutput.Fail<ExternalReadAccessRepositoryDescriptor>(Strings.FailedToOpenExternalRepositoryForTheReason(errorMessage));

            // Always true: a failed open is reported inside output, never by returning false.
            return true;
        }
    }
}
