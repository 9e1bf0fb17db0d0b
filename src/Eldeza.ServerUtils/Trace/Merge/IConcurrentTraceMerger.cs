using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace.Merge;

/// <summary>
/// Merges two straight trace segments that continue each other into one. Written from its committed call logger and
/// callers; no file of the first commit holds it.
/// </summary>
public interface IConcurrentTraceMerger
{
    /// <summary>
    /// Stretches <paramref name="traceToStretchId"/> over <paramref name="traceToRemoveId"/> and removes the latter;
    /// false when they cannot be merged.
    /// </summary>
    bool TryMerge(ProductInstanceId traceToStretchId, ProductInstanceId traceToRemoveId, RepositoryWriteAccess writeAccess,
        [MaybeNullWhen(false)] out IProductInstance mergedTrace);
}
