/*
 * Contract for turning any merge conflict into its data, read through a merge repository read
 * access.
 */
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts;

public interface IConcurrentMergeConflictDataProvider
{
	IMergeConflictData GetData(IMergeRepositoryReadAccess readAccess, IMergeConflict conflict);
}
