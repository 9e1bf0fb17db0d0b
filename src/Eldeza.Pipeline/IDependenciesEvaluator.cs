/*
 * Reads a dependency block's output for an input. The updated-state overload also returns whether
 * that output was updated.
 */
namespace Eldeza.Pipeline;

public interface IDependenciesEvaluator
{
    TOutput GetData<TInput, TOutput>(IDependency<IConcurrentCalculationBlock<TInput, TOutput>> dependency, TInput input);

    (TOutput result, bool outputUpdated) GetData<TInput, TOutput>(
            IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TOutput>> dependency, TInput input);
}
