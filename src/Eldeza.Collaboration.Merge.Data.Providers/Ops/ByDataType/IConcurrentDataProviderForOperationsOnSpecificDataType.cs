using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;

/// <summary>
/// A source of merge information for operations on a specific data type.
/// </summary>
internal interface IConcurrentDataProviderForOperationsOnSpecificDataType
{
	/// <summary>
	/// The data types this provider serves, used to choose a provider for an operation.
	/// </summary>
	IReadOnlyList<DataTypeId> HandledDataTypes { get; }
}
