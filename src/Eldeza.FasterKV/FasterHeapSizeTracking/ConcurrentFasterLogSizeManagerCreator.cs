/*
 * Builds log size managers for FASTER stores, with one creator per project lifetime scope. Each
 * manager wraps the given extended log operations in a pages manager. It combines that with the
 * eviction subscription provider, the creator's shared exception logger and the given heap-size
 * tracker. The generic method lets one creator serve stores of any key and value types.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.FasterKV.FasterHeapSizeTracking;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFasterLogSizeManagerCreator : IConcurrentFasterLogSizeManagerCreator
{
    private readonly IConcurrentExceptionLogger _exceptionLogger;

    public ConcurrentFasterLogSizeManagerCreator(IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);

        _exceptionLogger = exceptionLogger;
    }


    /// <summary>
    /// Each call returns a new manager, and all managers from one creator share the injected
    /// exception logger; all three arguments are checked for null before anything is built.
    /// </summary>
    public IFasterLogSizeManager Create<
        TFasterKey,
        TFasterValue>(
            IFasterLogExtendedOperations logExtendedOperations,
            IFasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue> logEventsSubscriptionProvider,
            IConcurrentHeapSizeTracker heapSizeTracker)
        where TFasterKey : class, IFasterKey
        where TFasterValue : class, IFasterValue
    {
        Guard.ThrowIf.Argument.IsNull(logEventsSubscriptionProvider);
        Guard.ThrowIf.Argument.IsNull(logExtendedOperations);
        Guard.ThrowIf.Argument.IsNull(heapSizeTracker);

        return new FasterLogSizeManager<TFasterKey, TFasterValue>(
            new FasterLogPagesManager<TFasterKey, TFasterValue>(logExtendedOperations),
            logEventsSubscriptionProvider,
            _exceptionLogger,
            heapSizeTracker);
    }
}
