/*
 * A resolution payload that pairs a view id with a single family id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

public sealed record RemoveViewFamilyResolutionData(
    ViewId ViewId,
    RepositoryObjectId FamilyId
) : IMergeConflictResolutionData;
