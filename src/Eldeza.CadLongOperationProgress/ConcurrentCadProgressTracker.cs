using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.LongOperationProgress;
using Prisarix.Common.Logging;

namespace Eldeza.CadLongOperationProgress;

/// <summary>
/// Shows the progress of every operation it tracks in the log, from the first item on (unlike
/// <see cref="IConcurrentDeferredVisibilityProgressTracker"/>, which shows only heavy ones).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentCadProgressTracker : IConcurrentCadProgressTracker
{
    private readonly ILogger _logger;

    /// <summary>
    /// Creates the tracker.
    /// </summary>
    /// <param name="logger">The log the progress is written to.</param>
    public ConcurrentCadProgressTracker(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
    }

    /// <inheritdoc />
    public IProgressTrackingSession BeginImmediate(int itemCount)
        => new ProgressTrackingSession(itemCount, _logger);
}
