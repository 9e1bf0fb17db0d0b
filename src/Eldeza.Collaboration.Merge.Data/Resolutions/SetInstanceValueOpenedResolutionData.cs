/*
 * A resolution payload that pairs an instance field id with an open-or-closed flag.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

public sealed record SetInstanceValueOpenedResolutionData(
    InstanceFieldId FieldId,
    bool IsOpen
) : IMergeConflictResolutionData;
