using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Creates the instance of a linear trace segment in the target product (written from
/// <see cref="ConcurrentLinearSegmentInstanceCreator"/> and its callers).
/// </summary>
internal interface IConcurrentLinearSegmentInstanceCreator
{
    /// <summary>
    /// Inserts the trace product into the target product's view; false when it cannot be inserted.
    /// </summary>
    bool TryCreate(TargetProductInfo targetProductInfo, RepositoryWriteAccess writeAccess,
        IProduct traceProduct, out IProductInstance? createdTraceInstance);
}
