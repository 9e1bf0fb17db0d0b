/*
 * Immutable speed-and-pressure pair with value equality over both components.
 */
using System;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.HVAC.ValueObjects;

public sealed class SpeedPressurePair : IEquatable<SpeedPressurePair>
{
    public SpeedPressurePair(Speed speed, Pressure pressure)
    {
        Speed    = speed;
        Pressure = pressure;
    }

    public Speed    Speed    { get; }
    public Pressure Pressure { get; }

    public bool Equals(SpeedPressurePair? other)
    {
        if (other == null) return false;

        if (ReferenceEquals(this, other)) return true;

        return Speed.Equals(other.Speed) && Pressure.Equals(other.Pressure);
    }

    public override bool Equals(object? obj)
    {
        // An object that is not a SpeedPressurePair becomes null through `as`, so the typed Equals
        // returns false.
        return obj != null && (ReferenceEquals(this, obj) || Equals(obj as SpeedPressurePair));
    }

    /// <summary>
    /// Multiplication binds before XOR, and the factor 397 keeps swapped hashes apart. For example,
    /// hashes 1 and 2 give 397^2 = 399, while 2 and 1 give 794^1 = 795.
    /// </summary>
    public override int GetHashCode() => Speed.GetHashCode() * 397 ^ Pressure.GetHashCode();
}
