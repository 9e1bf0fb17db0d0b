using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Creates the instance of a straight trace segment in the target product and view. Written from its committed call
/// logger and callers; no file of the first commit holds it.
/// </summary>
public interface IConcurrentLinearSegmentInstanceCreator
{
    /// <summary>
    /// Creates an instance of <paramref name="traceProduct"/>; false when it cannot be created.
    /// </summary>
    bool TryCreate(TargetProductInfo targetProductInfo, RepositoryWriteAccess writeAccess, IProduct traceProduct,
        [MaybeNullWhen(false)] out IProductInstance createdTraceInstance);
}
