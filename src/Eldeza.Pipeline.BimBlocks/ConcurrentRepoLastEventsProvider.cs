/*
 * Holds the most recent batch of repository events and serves it as the single output for the None
 * input. SetNewEvents replaces the batch, InvalidateInput invalidates that output on every call,
 * and BuildData returns whatever batch was last set.
 */
using System;
using System.Collections.Generic;
using Eldeza.Functional;
using Prisarix.Common.Guard;


namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentRepoLastEventsProvider : IConcurrentRepoLastEventsProvider
{
    public void InvalidateInput(IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator, IOutputInvalidator<None> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator);
        // Invalidates without checking changedInputsProvider, so readers are rebuilt on each pass.
        invalidator.InvalidateOutput(default);
    }

    public IReadOnlyList<RepositoryEvent> BuildData(None input,
        Optional<IReadOnlyList<RepositoryEvent>> currentResult, IDependenciesEvaluator evaluator)
    {
        return _events;
    }

    public void AskForPrefetch(None input, IPrefetcher evaluator)
    {
    }

    public void SetNewEvents(IReadOnlyList<RepositoryEvent> events)
    {
        Guard.ThrowIf.Argument.IsNull(events);
        _events = events;
    }

    /// <summary>
    /// Starts empty, so BuildData returns an empty list until SetNewEvents is called.
    /// </summary>
    private IReadOnlyList<RepositoryEvent> _events = Array.Empty<RepositoryEvent>();
}
