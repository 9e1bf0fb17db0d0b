namespace Eldeza.LongOperationProgress;

/// <summary>
/// Отслеживание прогресса одной длительной операции: сообщает об обработанных элементах и
/// завершается при освобождении.
/// </summary>
public interface IProgressTrackingSession : IDisposable
{
    /// <summary>
    /// Сообщает, что обработан очередной элемент операции.
    /// </summary>
    /// <param name="itemName">Имя обработанного элемента или <see langword="null"/>, если его нет.</param>
    void OnItemProcessed(string? itemName);
}
