namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// The blocks of one pipeline and the scheduler that builds them.
/// </summary>
internal interface IPipeline : IDisposable
{
    /// <summary>
    /// Invalidates what depends on the changed blocks and schedules the rebuild.
    /// </summary>
    void Invalidate(IReadOnlyList<IBlockController> changedControllers);

    void WaitAllBlocksFinish();

    /// <summary>
    /// Returns whether the build queue drained before the timeout ran out.
    /// </summary>
    bool WaitIdle(TimeSpan timeout);
}
