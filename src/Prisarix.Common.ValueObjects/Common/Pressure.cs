using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Давление (избыточное, может быть отрицательным).
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Pressure : IEquatable<Pressure>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Pressure Default = new(Pascal.Zero);

    /// <summary>
    /// Нулевое давление.
    /// </summary>
    public static Pressure Zero => Default;

    /// <summary>
    /// Наименьшее давление: <see cref="Pascal.MinValue"/>.
    /// </summary>
    public static readonly Pressure MinValue = new(Pascal.MinValue);

    /// <summary>
    /// Наибольшее давление: <see cref="Pascal.MaxValue"/>.
    /// </summary>
    public static readonly Pressure MaxValue = new(Pascal.MaxValue);

    private Pressure(Pascal pascal)
    {
        Pascal = pascal;
    }

    public Pascal Pascal { get; }

    /// <summary>
    /// Создаёт значение; допустимо любое конечное значение единицы.
    /// </summary>
    public static bool TryCreate(Pascal value, out Pressure result)
    {
        result = new Pressure(value);
        return true;
    }

    public bool Equals(Pressure other) => Pascal.Equals(other.Pascal);

    public override bool Equals(object? obj) => obj is Pressure other && Equals(other);

    public override int GetHashCode() => Pascal.GetHashCode();

    public override string ToString() => Pascal.ToString();
}
