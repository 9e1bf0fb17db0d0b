namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// The stored result of a block for one input; it is read and built under its lock.
/// </summary>
internal interface ICalculation<TInput, TOutput>
{
    bool HasResult { get; }

    TOutput Result { get; }

    /// <summary>
    /// Set when a dependency changed: the block is asked whether the stored result needs a rebuild
    /// before it is served again.
    /// </summary>
    bool ShouldCallNeedToRebuild { get; set; }

    /// <summary>
    /// Builds the output of <paramref name="block"/> for <paramref name="input"/>, stores it and
    /// returns it.
    /// </summary>
    TOutput BuildResult(IConcurrentCalculationBlock<TInput, TOutput> block, TInput input, IDependenciesEvaluator evaluator);

    /// <summary>
    /// Drops the stored result.
    /// </summary>
    void Reset();

    void EnterLock();

    void ExitLock();
}
