namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// A block controller as its dependents' dependency controllers reach it.
/// </summary>
internal interface IBlockController<TInput, TOutput> : IBlockController<TInput>
{
    /// <summary>
    /// Makes the block keep, with each result, which taggable dependencies have read it.
    /// </summary>
    void MarkTaggable();

    TOutput GetOutput(TInput input);

    /// <summary>
    /// Gets the output and hands it to <paramref name="transformResult"/> together with the
    /// calculation that holds it.
    /// </summary>
    TResult GetOutput<TCalculation, TResult>(TInput input, Func<TCalculation, TOutput, TResult> transformResult)
        where TCalculation : ICalculation<TInput, TOutput>;

    /// <summary>
    /// The inputs whose outputs the last invalidation wave changed.
    /// </summary>
    IReadOnlyCollection<TInput> GetChangedInputs();

    void AskForPrefetch(TInput input);
}
