namespace Prisarix.Common.Logging;

/// <summary>
/// Запись в <see cref="ILogger"/> с заданным уровнем важности в форме статического вызова
/// (<c>LoggerExtensions.Debug(logger, ...)</c>, <c>using static</c>) или метода расширения;
/// передаёт запись одноимённому методу журнала.
/// </summary>
public static class LoggerExtensions
{
    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose(this ILogger logger, string message) =>
        logger.Verbose(message);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose<T0>(this ILogger logger, string format, T0 arg0) =>
        logger.Verbose(format, arg0);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose<T0, T1>(this ILogger logger, string format, T0 arg0, T1 arg1) =>
        logger.Verbose(format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose<T0, T1, T2>(this ILogger logger, string format, T0 arg0, T1 arg1, T2 arg2) =>
        logger.Verbose(format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose(this ILogger logger, string format, params object[] args) =>
        logger.Verbose(format, args);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug(this ILogger logger, string message) =>
        logger.Debug(message);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug<T0>(this ILogger logger, string format, T0 arg0) =>
        logger.Debug(format, arg0);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug<T0, T1>(this ILogger logger, string format, T0 arg0, T1 arg1) =>
        logger.Debug(format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug<T0, T1, T2>(this ILogger logger, string format, T0 arg0, T1 arg1, T2 arg2) =>
        logger.Debug(format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug(this ILogger logger, string format, params object[] args) =>
        logger.Debug(format, args);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information(this ILogger logger, string message) =>
        logger.Information(message);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information<T0>(this ILogger logger, string format, T0 arg0) =>
        logger.Information(format, arg0);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information<T0, T1>(this ILogger logger, string format, T0 arg0, T1 arg1) =>
        logger.Information(format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information<T0, T1, T2>(this ILogger logger, string format, T0 arg0, T1 arg1, T2 arg2) =>
        logger.Information(format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information(this ILogger logger, string format, params object[] args) =>
        logger.Information(format, args);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning(this ILogger logger, string message) =>
        logger.Warning(message);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning<T0>(this ILogger logger, string format, T0 arg0) =>
        logger.Warning(format, arg0);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning<T0, T1>(this ILogger logger, string format, T0 arg0, T1 arg1) =>
        logger.Warning(format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning<T0, T1, T2>(this ILogger logger, string format, T0 arg0, T1 arg1, T2 arg2) =>
        logger.Warning(format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning(this ILogger logger, string format, params object[] args) =>
        logger.Warning(format, args);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error(this ILogger logger, string message) =>
        logger.Error(message);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error<T0>(this ILogger logger, string format, T0 arg0) =>
        logger.Error(format, arg0);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error<T0, T1>(this ILogger logger, string format, T0 arg0, T1 arg1) =>
        logger.Error(format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error<T0, T1, T2>(this ILogger logger, string format, T0 arg0, T1 arg1, T2 arg2) =>
        logger.Error(format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error(this ILogger logger, string format, params object[] args) =>
        logger.Error(format, args);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal(this ILogger logger, string message) =>
        logger.Fatal(message);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal<T0>(this ILogger logger, string format, T0 arg0) =>
        logger.Fatal(format, arg0);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal<T0, T1>(this ILogger logger, string format, T0 arg0, T1 arg1) =>
        logger.Fatal(format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal<T0, T1, T2>(this ILogger logger, string format, T0 arg0, T1 arg1, T2 arg2) =>
        logger.Fatal(format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal(this ILogger logger, string format, params object[] args) =>
        logger.Fatal(format, args);
}
