/*
 * A resolution payload for one reference field on an owner object. ReferencedId is nullable, so it
 * may hold no id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

public sealed record SetReferenceIdResolutionData(
    RepositoryObjectId OwnerId,
    DataReferenceFieldId FieldId,
    RepositoryObjectId? ReferencedId
) : IMergeConflictResolutionData;
