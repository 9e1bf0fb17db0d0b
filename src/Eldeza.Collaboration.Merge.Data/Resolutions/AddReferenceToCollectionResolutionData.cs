using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

/// <summary>
/// Vyřešení konfliktu přidáním referenční hrany do kolekce.
/// </summary>
/// <param name="OwnerId">Identifikátor objektu do jehož kolekce se má odkaz přidat.</param>
/// <param name="FieldId">Identifikátor vlastnosti obsahující kolekci.</param>
/// <param name="ReferencedId">Identifikátor objektu na který má být odkaz přidán.</param>
public sealed record AddReferenceToCollectionResolutionData(
    RepositoryObjectId OwnerId,
    DataReferenceCollectionFieldId FieldId,
    RepositoryObjectId ReferencedId)
    : IMergeConflictResolutionData;
