namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// A calculation that remembers which taggable dependencies have read its current result.
/// </summary>
internal interface ICalculationWithTags<TInput, TOutput> : ICalculation<TInput, TOutput>
{
    /// <summary>
    /// Records <paramref name="tag"/>; true when the tag had not read the current result yet.
    /// </summary>
    bool Mark(DependencyTag tag);
}
