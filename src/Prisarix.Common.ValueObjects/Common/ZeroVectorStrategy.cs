namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Что делать при нормировании нулевого вектора.
/// </summary>
public enum ZeroVectorStrategy
{
    /// <summary>
    /// Бросить <see cref="InvalidOperationException"/>.
    /// </summary>
    Throw,

    /// <summary>
    /// Вернуть вектор как есть.
    /// </summary>
    DoNothing,
}
