namespace Eldeza.LongOperationProgress;

/// <summary>
/// Отслеживатель прогресса, который показывает ход операции лишь тогда, когда операция тяжела.
/// </summary>
public interface IConcurrentDeferredVisibilityProgressTracker
{
    /// <summary>
    /// Начинает отслеживание операции из <paramref name="itemCount"/> элементов; ход операции
    /// показывается, только если элементов много.
    /// </summary>
    /// <param name="itemCount">Число элементов операции.</param>
    /// <returns>Сессия отслеживания, завершаемая освобождением.</returns>
    IProgressTrackingSession BeginIfHeavy(int itemCount);
}
