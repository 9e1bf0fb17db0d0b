/*
 * Sends each merge conflict resolution to the resolver registered for its data type. The
 * constructor wraps every injected resolver in an adapter keyed by the data type it handles.
 * Resolve looks that adapter up and calls it while holding a lock, so resolutions through one
 * instance run one at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Utils;

namespace Eldeza.Collaboration.Merge.Resolvers;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentMergeConflictsResolver : IConcurrentMergeConflictsResolver
{
    public ConcurrentMergeConflictsResolver(IEnumerable<IMergeConflictResolver> resolvers)
    {
        Guard.ThrowIf.Argument.IsNull(resolvers);

        // Single() throws unless AdapterBuilder returns exactly one adapter for a resolver.
        // ToDictionary throws ArgumentException if two resolvers handle the same data type, so
        // duplicates fail at construction, not later.
        _resolvers =
            resolvers
                .Select(
                    resolver =>
                        AdapterBuilder
                            .BuildAdaptersWithSameGenericArgumentsAsObjectGenericInterface<IMergeConflictResolver,
                                IMergeConflictResolverAdapter>(resolver, typeof(IMergeConflictResolver<>),
                                typeof(MergeConflictResolverAdapter<>), resolver)
                            .Single())
                .ToDictionary(adapter => adapter.ResolutionDataType);

        AdapterBuilder.ThrowIfNotSealedTypesHandled(_resolvers);
    }

    #region IConcurrentMergeConflictsResolver Members

    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, IMergeConflictResolutionData resolutionData)
    {
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        lock (_syncRoot)
        {
            // The lookup uses the exact runtime type from GetType(). A data object of a type with
            // no entry, including a subclass of a registered type, makes the indexer throw
            // KeyNotFoundException.
            _resolvers[resolutionData.GetType()].Resolve(repositoryAccess, resolutionData);
        }
    }

    #endregion

    private readonly IReadOnlyDictionary<Type, IMergeConflictResolverAdapter> _resolvers;
    /// <summary>
    /// This object is locked by every Resolve call, so the repository writes of two resolutions
    /// never interleave through the same instance.
    /// </summary>
    private readonly object _syncRoot = new();
}
