namespace Prisarix.Common.Logging;

/// <summary>
/// Журнал: записывает сообщения с уровнем важности. Сообщение задаётся шаблоном с именованными
/// местами подстановки (<c>"{MethodName} returns {ReturnValue}"</c>), значения для которых
/// передаются по порядку. Реализация обязана записывать только через <c>Log</c>; методы уровней
/// (<c>Debug</c>, <c>Warning</c>, ...) передают запись в <c>Log</c> с соответствующим уровнем.
/// </summary>
public interface ILogger
{
    /// <summary>
    /// Записывает готовое сообщение.
    /// </summary>
    void Log(LogEventLevel level, string message);

    /// <summary>
    /// Записывает сообщение по шаблону с одним значением.
    /// </summary>
    void Log<T>(LogEventLevel level, string format, T parameter);

    /// <summary>
    /// Записывает сообщение по шаблону с двумя значениями.
    /// </summary>
    void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2);

    /// <summary>
    /// Записывает сообщение по шаблону с тремя значениями.
    /// </summary>
    void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3);

    /// <summary>
    /// Записывает сообщение по шаблону с произвольным числом значений.
    /// </summary>
    void Log(LogEventLevel level, string format, params object[] parameters);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    void Verbose(string message) => Log(LogEventLevel.Verbose, message);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    void Verbose<T0>(string format, T0 arg0) => Log(LogEventLevel.Verbose, format, arg0);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    void Verbose<T0, T1>(string format, T0 arg0, T1 arg1) => Log(LogEventLevel.Verbose, format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    void Verbose<T0, T1, T2>(string format, T0 arg0, T1 arg1, T2 arg2) => Log(LogEventLevel.Verbose, format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня подробной трассировки (<see cref="LogEventLevel.Verbose"/>).
    /// </summary>
    void Verbose(string format, params object[] args) => Log(LogEventLevel.Verbose, format, args);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    void Debug(string message) => Log(LogEventLevel.Debug, message);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    void Debug<T0>(string format, T0 arg0) => Log(LogEventLevel.Debug, format, arg0);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    void Debug<T0, T1>(string format, T0 arg0, T1 arg1) => Log(LogEventLevel.Debug, format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    void Debug<T0, T1, T2>(string format, T0 arg0, T1 arg1, T2 arg2) => Log(LogEventLevel.Debug, format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня отладки (<see cref="LogEventLevel.Debug"/>).
    /// </summary>
    void Debug(string format, params object[] args) => Log(LogEventLevel.Debug, format, args);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    void Information(string message) => Log(LogEventLevel.Information, message);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    void Information<T0>(string format, T0 arg0) => Log(LogEventLevel.Information, format, arg0);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    void Information<T0, T1>(string format, T0 arg0, T1 arg1) => Log(LogEventLevel.Information, format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    void Information<T0, T1, T2>(string format, T0 arg0, T1 arg1, T2 arg2) => Log(LogEventLevel.Information, format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня обычных сведений (<see cref="LogEventLevel.Information"/>).
    /// </summary>
    void Information(string format, params object[] args) => Log(LogEventLevel.Information, format, args);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    void Warning(string message) => Log(LogEventLevel.Warning, message);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    void Warning<T0>(string format, T0 arg0) => Log(LogEventLevel.Warning, format, arg0);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    void Warning<T0, T1>(string format, T0 arg0, T1 arg1) => Log(LogEventLevel.Warning, format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    void Warning<T0, T1, T2>(string format, T0 arg0, T1 arg1, T2 arg2) => Log(LogEventLevel.Warning, format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня предупреждения (<see cref="LogEventLevel.Warning"/>).
    /// </summary>
    void Warning(string format, params object[] args) => Log(LogEventLevel.Warning, format, args);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    void Error(string message) => Log(LogEventLevel.Error, message);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    void Error<T0>(string format, T0 arg0) => Log(LogEventLevel.Error, format, arg0);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    void Error<T0, T1>(string format, T0 arg0, T1 arg1) => Log(LogEventLevel.Error, format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    void Error<T0, T1, T2>(string format, T0 arg0, T1 arg1, T2 arg2) => Log(LogEventLevel.Error, format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня ошибки (<see cref="LogEventLevel.Error"/>).
    /// </summary>
    void Error(string format, params object[] args) => Log(LogEventLevel.Error, format, args);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    void Fatal(string message) => Log(LogEventLevel.Fatal, message);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    void Fatal<T0>(string format, T0 arg0) => Log(LogEventLevel.Fatal, format, arg0);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    void Fatal<T0, T1>(string format, T0 arg0, T1 arg1) => Log(LogEventLevel.Fatal, format, arg0, arg1);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    void Fatal<T0, T1, T2>(string format, T0 arg0, T1 arg1, T2 arg2) => Log(LogEventLevel.Fatal, format, arg0, arg1, arg2);

    /// <summary>
    /// Записывает сообщение уровня неустранимой ошибки (<see cref="LogEventLevel.Fatal"/>).
    /// </summary>
    void Fatal(string format, params object[] args) => Log(LogEventLevel.Fatal, format, args);
}
