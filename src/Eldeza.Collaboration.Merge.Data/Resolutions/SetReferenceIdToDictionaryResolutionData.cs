/*
 * Records a chosen merge resolution for a dictionary reference entry by ids; ReferencedId may be
 * null.
 */
namespace Eldeza.Collaboration.Merge.Data.Resolutions;

using Eldeza.ModelsRepository.DataProvider;

public sealed record
	SetReferenceIdToDictionaryResolutionData(RepositoryObjectId OwnerId, DataReferenceDictionaryFieldId FieldId, Type KeyType, Object? Key,
		RepositoryObjectId? ReferencedId) : IMergeConflictResolutionData;
