/*
 * Lets a block request that a dependency compute its output for an input ahead of need, for either
 * kind of dependency handle.
 */
namespace Eldeza.Pipeline;

public interface IPrefetcher
{
    void AskForPrefetch<TInput, TOutput>(
            IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TOutput>> dependency, TInput input);

    void AskForPrefetch<TInput, TOutput>(IDependency<IConcurrentCalculationBlock<TInput, TOutput>> dependency,
            TInput input);
}
