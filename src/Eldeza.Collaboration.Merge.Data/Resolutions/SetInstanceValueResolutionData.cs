/*
 * Pairs a field id with a nullable value. ValueType keeps the type even when Value is null.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

public sealed record SetInstanceValueResolutionData(
    InstanceFieldId FieldId,
    Type ValueType,
    object? Value
) : IMergeConflictResolutionData;
