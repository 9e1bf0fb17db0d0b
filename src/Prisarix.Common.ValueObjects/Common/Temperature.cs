using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Температура: не ниже абсолютного нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Temperature : IEquatable<Temperature>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Temperature Default = new(Kelvin.Zero);

    private Temperature(Kelvin kelvin)
    {
        Kelvin = kelvin;
    }

    public Kelvin Kelvin { get; }

    /// <summary>
    /// Создаёт значение; false, если значение вне допустимого диапазона.
    /// </summary>
    public static bool TryCreate(Kelvin value, out Temperature result)
    {
        if (value.Value >= 0)
        {
            result = new Temperature(value);
            return true;
        }

        result = Default;
        return false;
    }

    public bool Equals(Temperature other) => Kelvin.Equals(other.Kelvin);

    public override bool Equals(object? obj) => obj is Temperature other && Equals(other);

    public override int GetHashCode() => Kelvin.GetHashCode();

    public override string ToString() => Kelvin.ToString();
}
