using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

/// <summary>
/// Vyřešení problému smazáním hodnoty z instance vlastnosti.
/// </summary>
/// <param name="FieldId">Identifikátor vlastnosti.</param>
public sealed record ClearInstanceValueResolutionData(
    InstanceFieldId FieldId)
    : IMergeConflictResolutionData;
