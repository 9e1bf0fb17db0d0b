using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

/// <summary>
/// Smazání platnosti produktu v dimenzi.
/// </summary>
/// <param name="ProductId">Identifikátor produktu.</param>
public sealed record DeprecateProductResolutionData(
    ModelId ProductId)
    : IMergeConflictResolutionData;
