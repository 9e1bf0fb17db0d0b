using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Logging;

namespace Eldeza.LongOperationProgress;

/// <summary>
/// Отслеживатель прогресса, показывающий в журнале ход операций не меньше
/// <see cref="HeavyItemCount"/> элементов; лёгкие операции только считаются.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentDeferredVisibilityProgressTracker : IConcurrentDeferredVisibilityProgressTracker
{
    /// <summary>
    /// Число элементов, с которого операция считается тяжёлой.
    /// </summary>
    public const int HeavyItemCount = 100;

    private readonly ILogger _logger;

    /// <summary>
    /// Создаёт отслеживатель.
    /// </summary>
    /// <param name="logger">Журнал, в который пишется ход тяжёлых операций.</param>
    public ConcurrentDeferredVisibilityProgressTracker(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
    }

    /// <inheritdoc />
    public IProgressTrackingSession BeginIfHeavy(int itemCount) =>
        new ProgressTrackingSession(itemCount, itemCount >= HeavyItemCount ? _logger : null);
}
