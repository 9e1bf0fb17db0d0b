namespace Eldeza.Functional;

/// <summary>
/// Создание отложенных значений.
/// </summary>
public static class Lazy
{
    /// <summary>
    /// Значение, вычисляемое функцией <paramref name="valueFactory"/> при первом обращении.
    /// </summary>
    public static Lazy<T> From<T>(Func<T> valueFactory)
    {
        Guard.ThrowIf.Argument.IsNull(valueFactory, nameof(valueFactory));

        return new Lazy<T>(valueFactory);
    }
}
