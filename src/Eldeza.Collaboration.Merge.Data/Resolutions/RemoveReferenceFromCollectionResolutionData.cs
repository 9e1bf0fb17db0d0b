using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

/// <summary>
/// Vyřešení konfliktu odstraněním referenční hrany z kolekce. 
/// </summary>
/// <param name="OwnerId">Identifikátor objektu ze kterého má být reference odebrána.</param>
/// <param name="FieldId">Identifikátor vlastnosti.</param>
/// <param name="ReferencedId">Identifikátor objektu který má být odebrán.</param>
public sealed record RemoveReferenceFromCollectionResolutionData(
    RepositoryObjectId OwnerId,
    DataReferenceCollectionFieldId FieldId,
    RepositoryObjectId ReferencedId)
    : IMergeConflictResolutionData;
