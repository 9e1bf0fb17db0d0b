using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Logging;

namespace Eldeza.LongOperationProgress;

/// <summary>
/// The project's count of parametric cache misses, each written with the running count to the log.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentParametricCacheMissCounter : IConcurrentParametricCacheMissCounter
{
    private readonly ILogger _logger;
    private int _missCount;

    /// <summary>
    /// Creates the counter.
    /// </summary>
    /// <param name="logger">The log the running count is written to.</param>
    public ConcurrentParametricCacheMissCounter(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
    }

    /// <inheritdoc />
    public void Increment()
    {
        var missCount = Interlocked.Increment(ref _missCount);
        _logger.Verbose("Parametric cache misses: {MissCount}", missCount);
    }
}
