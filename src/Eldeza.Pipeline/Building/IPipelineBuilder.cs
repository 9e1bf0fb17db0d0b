/*
 * Contract for assembling a pipeline. Each block is registered through a registrator function that
 * builds it from an IDependenciesContext, and each registration returns a typed handle. Build then
 * turns all registrations into a controller bound to the given lifetime.
 */
using Eldeza.Container;
using System;
using System.Collections.Generic;

namespace Eldeza.Pipeline.Building;

public interface IPipelineBuilder
{
    void SetRegistrationsPriority(BlockPriority priority);

    IRegistration<TBlock, TInput, TOutput>
            RegisterBlock<TBlock, TInput, TOutput>(Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    /// <summary>
    /// Non-pure variants also take a collection of inputs to evaluate on start, alongside the
    /// registrator.
    /// </summary>
    IRegistration<TBlock, TInput, TOutput> RegisterNonPureBlock<TBlock, TInput, TOutput>(
            Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> RegisterLightWeightNonPureBlock<TBlock, TInput, TOutput>(
            Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator, IReadOnlyCollection<TInput> valuesToEvaluateOnStart)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    IRegistration<TBlock, TInput, TOutput> RegisterLightWeightBlock<TBlock, TInput, TOutput>(Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    /// <summary>
    /// The returned controller fetches block instances by registration, takes external change
    /// notices and waits for idleness.
    /// </summary>
    IPipelineController Build(ILifetime lifetime);
}
