/*
 * A resolution payload that holds only the model id of one product.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

public sealed record RestoreProductResolutionData(ModelId ProductId) : IMergeConflictResolutionData;
