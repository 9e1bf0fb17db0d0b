/*
 * Adapts a strongly typed conflict data provider to the non-generic adapter interface. It exposes
 * TConflict as the dispatcher's dictionary key and casts incoming conflicts back to TConflict
 * before delegating.
 */
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts;

internal sealed class ConcurrentSpecificMergeConflictDataProviderAdapter<TConflict, TConflictData> : IConcurrentSpecificMergeConflictDataProviderAdapter
where TConflict : IMergeConflict
where TConflictData : IMergeConflictData
{
    private readonly IConcurrentSpecificMergeConflictDataProvider<TConflict, TConflictData> _dataProvider;

    public ConcurrentSpecificMergeConflictDataProviderAdapter(IConcurrentSpecificMergeConflictDataProvider<TConflict, TConflictData> dataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dataProvider);

        _dataProvider = dataProvider;
    }

    public Type ConflictType => typeof(TConflict);

    public IMergeConflictData GetData(
        IMergeRepositoryReadAccess readAccess,
        IMergeConflict conflict)
    {
        Guard.ThrowIf.Argument.IsNull(conflict);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        // The cast throws InvalidCastException for any other conflict type; the dispatcher's
        // lookup by runtime type keeps the two matched.
        return _dataProvider.GetData(readAccess, (TConflict)conflict);
    }
}
