using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Inserts a straight trace segment on an axis. Written from its implementation and callers; no file of the first
/// commit holds it.
/// </summary>
public interface IConcurrentTraceLinearSegmentInserter
{
    /// <summary>
    /// Creates a segment of <paramref name="traceProduct"/> on <paramref name="axis"/>, turned by <paramref name="roll"/>.
    /// </summary>
    bool TryInsert(TargetProductInfo target, RepositoryWriteAccess writeAccess, IProduct traceProduct,
        TraceAxisPlacement axis, TraceCenterAxisRoll roll, [MaybeNullWhen(false)] out IProductInstance insertedTrace);
}
