/*
 * Resolution record for a value field: owner id, field id, value type, and value.
 */
namespace Eldeza.Collaboration.Merge.Data.Resolutions;

using Eldeza.ModelsRepository.DataProvider;

public sealed record
	SetValueResolutionData(RepositoryObjectId OwnerId, DataValueFieldId FieldId, Type ValueType, Object Value) : IMergeConflictResolutionData;
