using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

/// <summary>
/// Odebrání produktové rodiny.
/// </summary>
/// <param name="FamilyId">Identifikátor produktové rodiny k odebrání.</param>
public sealed record RemoveProductFamilyResolutionData(
    RepositoryObjectId FamilyId)
    : IMergeConflictResolutionData;
