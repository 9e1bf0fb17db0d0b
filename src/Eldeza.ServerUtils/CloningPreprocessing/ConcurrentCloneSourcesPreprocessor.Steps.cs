using System.Linq;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.Notification;
using Eldeza.ServerUtils.Cloning;
using Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

namespace Eldeza.ServerUtils.CloningPreprocessing;

internal sealed partial class ConcurrentCloneSourcesPreprocessor
{
    /// <summary>
    /// The objects and instance values the provider of the source's data type adds; a data type
    /// without a provider adds nothing.
    /// </summary>
    private AdditionalCloneData ProvideAdditionalSources(CloneSourceWithTransformation cloneSource,
        ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        return _additionalSources.TryGetValue(cloneSource.RepositoryObject.GetDataTypeId(), out var provider)
            ? provider.Provide(cloneSource, viewsCloningContext, connection)
            : AdditionalCloneData.Empty();
    }

    /// <summary>
    /// An object can be cloned when the validator of its data type lets it (a data type without a
    /// validator always does) and, if it depends on objects, at least one of them can be cloned.
    /// A refusal is reported to the user with the validator's description.
    /// </summary>
    private void ValidateObject(CloneableObjectContext context, CloneDependencyGraph dependencyGraph,
        IReadOnlyProduct destinationProduct, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        context.CanBeCloned = PassesValidator(context, dependencyGraph, destinationProduct, viewsCloningContext, connection)
            && (context.Dependencies.Count is 0 || context.Dependencies.Any(dependencyGraph.CanBeCloned));
    }

    private bool PassesValidator(CloneableObjectContext context, CloneDependencyGraph dependencyGraph,
        IReadOnlyProduct destinationProduct, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        if (!_validators.TryGetValue(context.SourceToClone.GetDataTypeId(), out var validator)
            || validator.CanClone(destinationProduct, viewsCloningContext, context.SourceToClone, connection, dependencyGraph, out var errorDescription))
            return true;

        if (errorDescription is not null)
            _eventPublisher.PublishNotification(errorDescription, NotificationLevel.Warning);

        return false;
    }
}
