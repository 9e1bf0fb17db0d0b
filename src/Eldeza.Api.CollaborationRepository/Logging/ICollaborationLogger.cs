using System.ComponentModel;

namespace Eldeza.Api.CollaborationRepository.Logging;

/// <summary>
/// Уровень логирования для сообщений, выводимых в процессе операций CollaborationRepository.
/// </summary>
public enum CollaborationLogLevel
{
    /// <summary>
    /// Подробная трассировка. Как правило, должна быть включена только во время разработки.
    /// </summary>
    Verbose,

    /// <summary>
    /// Отладочная информация с коротким временем жизни, полезная при разработке и отладке.
    /// </summary>
    Debug,

    /// <summary>
    /// Нормальный, но значимый ход выполнения. Информационные сообщения могут использоваться в продакшене.
    /// </summary>
    Information,

    /// <summary>
    /// Условные или аномальные события, позволяющие системе продолжить работу.
    /// </summary>
    Warning,

    /// <summary>
    /// Ошибки и исключения. Событие ограничено текущим запросом или операцией, но нарушает обычный ход выполнения.
    /// </summary>
    Error,

    /// <summary>
    /// Критические ошибки. События, остановившие приложение или система требует немедленной реакции.
    /// </summary>
    Fatal
}

/// <summary>
/// Независимый от фреймворка интерфейс логгера, используемый операциями CollaborationRepository.
/// Хост-приложение адаптирует его к своей подсистеме логирования (например, к <c>Microsoft.Extensions.Logging</c>),
/// чтобы библиотека не зависела от конкретного фреймворка логирования.
/// </summary>
///
/// <remarks>
/// <para>
/// Для удобства доступно несколько перегрузок <c>Log</c>, по мотивам
/// <c>Microsoft.Extensions.Logging.ILogger</c>:
/// <list type="bullet">
///   <item><description><see cref="Log(CollaborationLogLevel, string)"/>: простое сообщение.</description></item>
///   <item><description><see cref="Log{T}(CollaborationLogLevel, string, T)"/> и
///   <see cref="Log{T1,T2}(CollaborationLogLevel, string, T1, T2)"/>: структурированное сообщение с
///   шаблоном в именованных плейсхолдерах (например, <c>"Закрываем активные транзакции {Transactions}"</c>).
///   Плейсхолдеры сопоставляются с аргументами по порядку и затем используются хост-логгером как структурированные
///   свойства.</description></item>
///   <item><description><see cref="Log(CollaborationLogLevel, string, object[])"/>: структурированное сообщение с
///   произвольным числом аргументов.</description></item>
///   <item><description><see cref="Log(CollaborationLogLevel, Exception, string)"/> и
///   <see cref="Log{T}(CollaborationLogLevel, Exception, string, T)"/>: сообщение об исключении. Параметр
///   <c>exception</c> всегда существует осознанно: не всем исключениям нужен стек-трейс (например, сообщение +
///   сообщение внутреннего исключения отображается пользователю лучше, чем стек-трейс).</description></item>
/// </list>
/// </para>
/// </remarks>
public interface ICollaborationLogger
{
    /// <summary>
    /// Определяет, включены ли сообщения с указанным уровнем. Вызывающий код проверяет это перед вычислением
    /// (потенциально дорогих) аргументов сообщения.
    /// </summary>
    bool IsEnabled(CollaborationLogLevel level);
    
    /// <summary/>
    void Log(
        CollaborationLogLevel level,
        [Localizable(false)] string message);

    /// <summary/>
    void Log<T>(
        CollaborationLogLevel level,
        [Localizable(false)] string format,
        T arg);

    /// <summary/>
    void Log<T1, T2>(
        CollaborationLogLevel level,
        [Localizable(false)] string format,
        T1 arg1,
        T2 arg2);
    
    /// <summary/>
    void Log<T1, T2, T3>(
        CollaborationLogLevel level,
        [Localizable(false)] string format,
        T1 arg1,
        T2 arg2,
        T3 arg3);

    /// <summary/>
    void Log(
        CollaborationLogLevel level,
        [Localizable(false)] string format,
        params object[] args);

    /// <summary/>
    void Log(
        CollaborationLogLevel level,
        Exception exception,
        [Localizable(false)] string message);

    /// <summary/>
    void Log<T>(
        CollaborationLogLevel level,
        Exception exception,
        [Localizable(false)] string format,
        T arg);
}
