/*
 * Dispatches a merge-conflict data request to the specific provider registered for the conflict's
 * runtime type. The constructor turns each injected specific provider into a non-generic adapter
 * keyed by the conflict type it handles. GetData then looks up conflict.GetType() and forwards the
 * call to that adapter.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Utils;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts;

// Resolve one instance within the merge session
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentMergeConflictDataProvider : IConcurrentMergeConflictDataProvider
{
    private readonly IReadOnlyDictionary<Type, IConcurrentSpecificMergeConflictDataProviderAdapter> _dataProviders;

    public ConcurrentMergeConflictDataProvider(IEnumerable<IConcurrentSpecificMergeConflictDataProvider> dataProviders)
    {
        Guard.ThrowIf.Argument.IsNull(dataProviders);

        // Single throws unless each provider yields exactly one adapter, and ToDictionary throws
        // if two providers handle the same conflict type, so a misregistration fails at
        // construction.
        _dataProviders = dataProviders
            .Select(provider => provider.BuildAdaptersWithSameGenericArgumentsAsObjectGenericInterface<IConcurrentSpecificMergeConflictDataProvider, IConcurrentSpecificMergeConflictDataProviderAdapter>(
                typeof(IConcurrentSpecificMergeConflictDataProvider<,>),
                typeof(ConcurrentSpecificMergeConflictDataProviderAdapter<,>),
                new object[] { provider }).Single())
            .ToDictionary(adapter => adapter.ConflictType);

        _dataProviders.ThrowIfNotSealedTypesHandled();
    }

    public IMergeConflictData GetData(
        IMergeRepositoryReadAccess readAccess,
        IMergeConflict conflict)
    {
        Guard.ThrowIf.Argument.IsNull(conflict);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        // The lookup uses the exact runtime type, so a conflict whose own type has no provider
        // throws KeyNotFoundException even if a base type has one.
        return _dataProviders[conflict.GetType()].GetData(readAccess, conflict);
    }
}
