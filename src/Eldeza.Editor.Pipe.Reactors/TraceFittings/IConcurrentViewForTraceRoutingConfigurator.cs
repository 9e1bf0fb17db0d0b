using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Sets a view's current system and construction for trace routing (written from
/// <see cref="ConcurrentViewForTraceRoutingConfigurator"/> and its callers).
/// </summary>
internal interface IConcurrentViewForTraceRoutingConfigurator
{
    /// <summary>
    /// Makes the view's current system and construction the given ones; false when either cannot be set.
    /// </summary>
    bool TryConfigureView(IProduct product, IProductView view, TraceSystemAndConstruction systemAndConstruction,
        RepositoryWriteAccess writeAccess);
}
