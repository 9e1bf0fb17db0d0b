namespace Prisarix.Common.Logging;

/// <summary>
/// Уровень важности записи журнала, от самого подробного к самому важному.
/// </summary>
public enum LogEventLevel
{
    /// <summary>
    /// Подробная трассировка.
    /// </summary>
    Verbose,

    /// <summary>
    /// Отладочные сведения (вызовы методов, возвращаемые значения).
    /// </summary>
    Debug,

    /// <summary>
    /// Обычные сведения о работе.
    /// </summary>
    Information,

    /// <summary>
    /// Предупреждение: что-то пошло не так, но работа продолжается.
    /// </summary>
    Warning,

    /// <summary>
    /// Ошибка: операция не выполнена.
    /// </summary>
    Error,

    /// <summary>
    /// Неустранимая ошибка: дальнейшая работа невозможна.
    /// </summary>
    Fatal,
}
