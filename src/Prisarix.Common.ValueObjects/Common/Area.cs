using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Площадь: неотрицательная.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Area : IEquatable<Area>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Area Default = new(SquareMeter.Zero);

    private Area(SquareMeter squareMeter)
    {
        SquareMeter = squareMeter;
    }

    public SquareMeter SquareMeter { get; }

    /// <summary>
    /// Создаёт значение; false, если значение вне допустимого диапазона.
    /// </summary>
    public static bool TryCreate(SquareMeter value, out Area result)
    {
        if (value.Value >= 0)
        {
            result = new Area(value);
            return true;
        }

        result = Default;
        return false;
    }

    public bool Equals(Area other) => SquareMeter.Equals(other.SquareMeter);

    public override bool Equals(object? obj) => obj is Area other && Equals(other);

    public override int GetHashCode() => SquareMeter.GetHashCode();

    public override string ToString() => SquareMeter.ToString();

    // In the type, as formulas divide an area by a length (the equivalent diameter "4 * (Area(...) / Perimeter(...))"):
    // a formula's expression tree finds only the operators its operands' types declare.
    public static Meter operator /(Area area, Length length) => area.SquareMeter / length.Meter;
}
