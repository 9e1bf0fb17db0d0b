using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Inserts a planned trace segment: the joint element at the previous run, then the straight segment. Written from its
/// implementation and callers; no file of the first commit holds it.
/// </summary>
public interface IConcurrentTraceSegmentInserter
{
    /// <summary>
    /// Inserts what <paramref name="plan"/> holds; false when a part of it could not be inserted or it holds nothing.
    /// </summary>
    bool TryInsertSegment(TargetProductInfo target, RepositoryWriteAccess writeAccess, ModelId traceToInsertId,
        TraceSegmentInsertionPlan plan, [MaybeNullWhen(false)] out IProductInstance insertedJointElement,
        [MaybeNullWhen(false)] out IProductInstance resultingTrace);
}
