/*
 * Adapts a typed IMergeConflictResolver<TResolutionData> to the untyped
 * IMergeConflictResolverAdapter. Resolvers for different data types can then share one dictionary
 * and be called through one signature.
 */
using System;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Resolvers;

internal sealed class MergeConflictResolverAdapter<TResolutionData> : IMergeConflictResolverAdapter
    where TResolutionData : IMergeConflictResolutionData
{
    public MergeConflictResolverAdapter(IMergeConflictResolver<TResolutionData> resolver)
    {
        Guard.ThrowIf.Argument.IsNull(resolver);

        _resolver = resolver;
    }

    #region IMergeConflictResolverAdapter Members

    /// <summary>
    /// The dispatcher uses this as the dictionary key for the adapter.
    /// </summary>
    public Type ResolutionDataType => typeof(TResolutionData);

    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, IMergeConflictResolutionData resolutionData)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        Guard.ThrowIf.Argument.IsNull(resolutionData);

        // The cast throws InvalidCastException if the data is not a TResolutionData. The
        // dispatcher avoids this by choosing the adapter from the data's runtime type.
        _resolver.Resolve(repositoryAccess, (TResolutionData) resolutionData);
    }

    #endregion

    private readonly IMergeConflictResolver<TResolutionData> _resolver;
}
