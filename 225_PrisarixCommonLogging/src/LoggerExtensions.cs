namespace Prisarix.Common.Logging;

/// <summary>
/// Запись в <see cref="ILogger"/> с заданным уровнем важности: <c>logger.Debug(...)</c> вместо
/// <c>logger.Log(LogEventLevel.Debug, ...)</c>.
/// </summary>
public static class LoggerExtensions
{
    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose(this ILogger logger, string message) =>
        logger.Log(LogEventLevel.Verbose, message);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose<T>(this ILogger logger, string format, T parameter) =>
        logger.Log(LogEventLevel.Verbose, format, parameter);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) =>
        logger.Log(LogEventLevel.Verbose, format, parameter1, parameter2);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
        logger.Log(LogEventLevel.Verbose, format, parameter1, parameter2, parameter3);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    public static void Verbose(this ILogger logger, string format, params object[] parameters) =>
        logger.Log(LogEventLevel.Verbose, format, parameters);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug(this ILogger logger, string message) =>
        logger.Log(LogEventLevel.Debug, message);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug<T>(this ILogger logger, string format, T parameter) =>
        logger.Log(LogEventLevel.Debug, format, parameter);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) =>
        logger.Log(LogEventLevel.Debug, format, parameter1, parameter2);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
        logger.Log(LogEventLevel.Debug, format, parameter1, parameter2, parameter3);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    public static void Debug(this ILogger logger, string format, params object[] parameters) =>
        logger.Log(LogEventLevel.Debug, format, parameters);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information(this ILogger logger, string message) =>
        logger.Log(LogEventLevel.Information, message);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information<T>(this ILogger logger, string format, T parameter) =>
        logger.Log(LogEventLevel.Information, format, parameter);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) =>
        logger.Log(LogEventLevel.Information, format, parameter1, parameter2);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
        logger.Log(LogEventLevel.Information, format, parameter1, parameter2, parameter3);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    public static void Information(this ILogger logger, string format, params object[] parameters) =>
        logger.Log(LogEventLevel.Information, format, parameters);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning(this ILogger logger, string message) =>
        logger.Log(LogEventLevel.Warning, message);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning<T>(this ILogger logger, string format, T parameter) =>
        logger.Log(LogEventLevel.Warning, format, parameter);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) =>
        logger.Log(LogEventLevel.Warning, format, parameter1, parameter2);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
        logger.Log(LogEventLevel.Warning, format, parameter1, parameter2, parameter3);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    public static void Warning(this ILogger logger, string format, params object[] parameters) =>
        logger.Log(LogEventLevel.Warning, format, parameters);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error(this ILogger logger, string message) =>
        logger.Log(LogEventLevel.Error, message);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error<T>(this ILogger logger, string format, T parameter) =>
        logger.Log(LogEventLevel.Error, format, parameter);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) =>
        logger.Log(LogEventLevel.Error, format, parameter1, parameter2);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
        logger.Log(LogEventLevel.Error, format, parameter1, parameter2, parameter3);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    public static void Error(this ILogger logger, string format, params object[] parameters) =>
        logger.Log(LogEventLevel.Error, format, parameters);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal(this ILogger logger, string message) =>
        logger.Log(LogEventLevel.Fatal, message);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal<T>(this ILogger logger, string format, T parameter) =>
        logger.Log(LogEventLevel.Fatal, format, parameter);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) =>
        logger.Log(LogEventLevel.Fatal, format, parameter1, parameter2);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
        logger.Log(LogEventLevel.Fatal, format, parameter1, parameter2, parameter3);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    public static void Fatal(this ILogger logger, string format, params object[] parameters) =>
        logger.Log(LogEventLevel.Fatal, format, parameters);
}
