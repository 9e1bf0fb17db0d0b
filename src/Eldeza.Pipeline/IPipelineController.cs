/*
 * Runtime handle for a built pipeline. It looks up block instances by their registration, accepts
 * notice that external blocks changed, and waits up to a timeout for idleness.
 */
using Eldeza.Pipeline.Building;
using System;
using System.Collections.Generic;

namespace Eldeza.Pipeline;

public interface IPipelineController
{
    void NotifyExternalBlockChanged(
        IReadOnlyCollection<IRegistration> registrations);

    TBlock GetCalculationBlock<TBlock, TInput, TOutput>(IRegistration<TBlock, TInput, TOutput> registration)
        where TBlock : IConcurrentCalculationBlock<TInput, TOutput>;

    bool WaitIdle(TimeSpan timeout);
}
