using Prisarix.Common.Logging;

namespace Eldeza.LongOperationProgress;

/// <summary>
/// Сессия отслеживания: считает обработанные элементы и, если задан журнал, пишет в него ход
/// операции при каждом элементе и её итог при освобождении.
/// </summary>
internal sealed class ProgressTrackingSession : IProgressTrackingSession
{
    private readonly int _itemCount;
    private readonly ILogger? _logger;
    private int _processedCount;

    /// <summary>
    /// Создаёт сессию.
    /// </summary>
    /// <param name="itemCount">Число элементов операции.</param>
    /// <param name="logger">Журнал хода операции; <see langword="null"/> — ход не показывается.</param>
    public ProgressTrackingSession(int itemCount, ILogger? logger)
    {
        _itemCount = itemCount;
        _logger = logger;
    }

    /// <inheritdoc />
    public void OnItemProcessed(string? itemName)
    {
        var processed = Interlocked.Increment(ref _processedCount);
        _logger?.Verbose("{Processed} of {Total} processed: {ItemName}", processed, _itemCount, itemName);
    }

    /// <inheritdoc />
    public void Dispose() =>
        _logger?.Information("{Processed} of {Total} processed", Volatile.Read(ref _processedCount), _itemCount);
}
