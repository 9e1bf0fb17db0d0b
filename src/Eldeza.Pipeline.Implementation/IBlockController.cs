namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// The pipeline's side of one block: its place in the build order, the invalidation wave and the
/// build tasks it hands to the scheduler.
/// </summary>
internal interface IBlockController : IBlockOrderNumberProvider, IDisposable
{
    /// <summary>
    /// The build order takes higher priorities first.
    /// </summary>
    BlockPriority Priority { get; set; }

    /// <summary>
    /// Blocks without dependencies start the build order.
    /// </summary>
    int DependenciesCount { get; }

    ICalculationBlock GetBlock();

    /// <summary>
    /// Runs the block's invalidation after the blocks it depends on changed.
    /// </summary>
    void OnDependenciesInputsInvalidated();

    /// <summary>
    /// Passes the inputs about to be built on to the blocks they depend on as prefetch requests.
    /// </summary>
    void OnAskForPrefetch();

    IEnumerable<IPipelineBuildTask> GetItemsForBuild();
}
