namespace Prisarix.Common.Logging;

/// <summary>
/// Журнал: записывает сообщения с уровнем важности. Сообщение задаётся шаблоном с именованными
/// местами подстановки (<c>"{MethodName} returns {ReturnValue}"</c>), значения для которых
/// передаются по порядку.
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
}
