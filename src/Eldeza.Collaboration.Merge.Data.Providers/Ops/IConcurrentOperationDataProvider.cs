/*
 * Contract for turning any operation into its data, read through a merge repository read access.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops;

public interface IConcurrentOperationDataProvider
{
	IOperationData GetData(Operation operation, IMergeRepositoryReadAccess readAccess);
}
