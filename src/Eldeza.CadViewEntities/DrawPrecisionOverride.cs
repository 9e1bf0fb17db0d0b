using Eldeza.MeshDecimation;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Напускной точности визуальных представлений на вызывающем потоке.
/// </summary>
public static class DrawPrecisionOverride
{
    /// <summary>Текущий напуск точности для вызывающего потока (или null).</summary>
    [ThreadStatic]
    private static PrecisionRange? _current;

    /// <summary>
    /// Впускает напуск точности <paramref name="precision"/> до освобождения результата (в т.ч. при исключении).
    /// Вложенный вызов восстанавливает предыдущий напуск; рекомендуемый шаблон — оператор <c>using</c>.
    /// </summary>
    public static Scope Enter(PrecisionRange precision)
    {
        // The previous value is captured before overwriting it so that nested scopes unwind in
        // last-in, first-out order.
        var previous = _current;
        _current = precision;
        return new Scope(previous);
    }

    /// <summary>
    /// Возвращает текущий напуск точности вызывающего потока, если он установлен.
    /// </summary>
    /// <param name="precision">При <c>true</c> — активный напуск; иначе — значение по умолчанию.</param>
    public static bool TryGet(out PrecisionRange precision)
    {
        if (_current is { } range)
        {
            precision = range;
            return true;
        }

        // With no override, the output is default and callers must rely on the return value, not
        // the range.
        precision = default;
        return false;
    }

    /// <summary>
    /// Часть <c>using</c>-шаблона, которая при освобождении обязательно восстанавливает предыдущий напуск.
    /// </summary>
    public readonly ref struct Scope
    {
        private readonly PrecisionRange? _previous;

        internal Scope(PrecisionRange? previous)
            => _previous = previous;

        /// <summary>
        /// Disposing restores the value saved at Enter, not null, so an inner scope returns to the
        /// outer override. Disposing on a different thread or out of order would restore the wrong
        /// value, since the field is per thread.
        /// </summary>
        public void Dispose() => _current = _previous;
    }
}
