/*
 * Removes one property from a custom family description inside a repository transaction. TryHandle
 * looks up the description by id through the write access, asks it to drop the property, and
 * writes to the injected logger only when that property is missing. The output never carries data.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Families;

/// <summary>
/// One handler instance is shared per project lifetime scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRemovePropertyFromCustomOptionCommandHandler
    : IConcurrentRepositoryCommandHandler
        <EmptyOutput, RemovePropertyFromCustomOptionCommand>
{
    private readonly IConcurrentRepository _concurrentRepository;
    private readonly ILogger _logger;

    /// <summary>
    /// Both dependencies are checked before either field is assigned, so a null logger or
    /// repository throws before any field is set.
    /// </summary>
    public ConcurrentRemovePropertyFromCustomOptionCommandHandler(
        IConcurrentRepository concurrentRepository, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
        
        _concurrentRepository = concurrentRepository;
        _logger = logger;
    }

    public bool TryHandle(RemovePropertyFromCustomOptionCommand input,
        out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
  
        output = default;

        // The transaction's result is ignored, and TryHandle always returns true.
        _concurrentRepository.TryExecuteTransaction(writeAccess =>
        {
            if (!writeAccess.TryGetCustomFamilyDescription(input.FamilyDescriptionId,
                    out var descriptor))
            {
                // An unknown description id ends the body with no change and no log entry, so the
                // caller cannot tell it apart from a successful removal.
                return;
            }

            // Removing an absent property is not treated as a failure and is only logged at
            // Information level.
            if (!descriptor.TryRemovePropertyDescription(input.PropertyId))
            {
                // The message names the requested property id, and nothing is rolled back.
                _logger.Information($"Cannot remove absent property {input.PropertyId}");
            }
        }, TransactionDescription.RemovingPropertyFromCustomOption);

        return true;
    }
}
