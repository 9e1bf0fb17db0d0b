/*
 * A logger that never logs: IsEnabled returns false for every level and every Log overload does
 * nothing. Callers that check IsEnabled first, such as the analyzer, skip building messages
 * entirely. The logger has no state, so one shared Instance serves everyone.
 */
namespace Eldeza.Api.CollaborationRepository.Logging;

/// <summary>
/// Реализация паттерна "null-объект".
/// </summary>
internal sealed class EmptyCollaborationLogger : ICollaborationLogger
{
    /// <summary>
    /// Экземпляр логгера по умолчанию.
    /// </summary>
    public static readonly EmptyCollaborationLogger Instance = new();

    /// <summary>
    /// With the constructor private, Instance is the only way to get this logger.
    /// </summary>
    private EmptyCollaborationLogger()
    {
    }

    /// <inheritdoc />
    public bool IsEnabled(CollaborationLogLevel level) => false;

    /// <inheritdoc />
    public void Log(CollaborationLogLevel level, string message) { }

    /// <inheritdoc />
    public void Log<T>(CollaborationLogLevel level, string format, T arg) { }

    /// <inheritdoc />
    public void Log<T1, T2>(CollaborationLogLevel level, string format, T1 arg1, T2 arg2) { }

    /// <inheritdoc />
    public void Log<T1, T2, T3>(
        CollaborationLogLevel level,
        string format,
        T1 arg1,
        T2 arg2,
        T3 arg3)
    { }

    /// <inheritdoc />
    public void Log(CollaborationLogLevel level, string format, params object?[] args) { }

    /// <inheritdoc />
    public void Log(CollaborationLogLevel level, Exception exception, string message) { }

    /// <inheritdoc />
    public void Log<T>(
        CollaborationLogLevel level,
        Exception exception,
        string format,
        T arg)
    { }
}
