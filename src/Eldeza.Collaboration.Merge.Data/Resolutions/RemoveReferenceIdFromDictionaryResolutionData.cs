using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

/// <summary>
/// Vyřešení konfliktu odebráním reference z dictionary.
/// </summary>
/// <param name="OwnerId">Identifikátor objektu ze kterého má být reference odebrána.</param>
/// <param name="FieldId">Identifikátor vlastnosti.</param>
/// <param name="KeyType">Datový typ klíče.</param>
/// <param name="Key">Klíč.</param>
public sealed record RemoveReferenceIdFromDictionaryResolutionData(
    RepositoryObjectId OwnerId,
    DataReferenceDictionaryFieldId FieldId,
    Type KeyType,
    object Key)
    : IMergeConflictResolutionData;
