/*
 * Declares a typed contract for building data from one kind of merge conflict. TConflict is
 * contravariant and TConflictData is covariant. The file also declares a non-generic adapter
 * contract that reports the conflict Type it handles and accepts any IMergeConflict.
 */
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts;

internal interface
	IConcurrentSpecificMergeConflictDataProvider<in TConflict, out TConflictData> :
	IConcurrentSpecificMergeConflictDataProvider
	where TConflict : IMergeConflict
	where TConflictData : IMergeConflictData
{
	TConflictData GetData(IMergeRepositoryReadAccess readAccess, TConflict conflict);
}

internal interface IConcurrentSpecificMergeConflictDataProviderAdapter
{
	Type ConflictType { get; }

	IMergeConflictData GetData(IMergeRepositoryReadAccess readAccess, IMergeConflict conflict);
}
