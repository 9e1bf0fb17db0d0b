/*
 * Reports which inputs of a depended-on block have changed, as a read-only collection, for either
 * kind of dependency handle.
 */
using System.Collections.Generic;

namespace Eldeza.Pipeline;

public interface IChangedInputsProvider
{
    IReadOnlyCollection<TInput> GetChangedInputs<TInput, TOutput>(
            IDependency<IConcurrentCalculationBlock<TInput, TOutput>> dependency);

    IReadOnlyCollection<TInput> GetChangedInputs<TInput, TOutput>(
            IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TOutput>> dependency);
}
