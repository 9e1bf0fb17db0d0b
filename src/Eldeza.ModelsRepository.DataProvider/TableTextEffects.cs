namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Flags that can be combined, for example Underline | Overline = 5; None means no effect.
/// </summary>
[Flags]
public enum TableTextEffects
{
    /// <summary>
    /// Не определено
    /// </summary>
    None = 0,

    /// <summary>
    /// Подчеркивание
    /// </summary>
    Underline = 1 << 0,

    /// <summary>
    /// Зачеркивание
    /// </summary>
    Strikethrough = 1 << 1,

    /// <summary>
    /// Надчеркивание
    /// </summary>
    Overline = 1 << 2
}
