using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Reads SI unit values as plain numbers in a chosen unit (for example a length in millimetres).
/// </summary>
[PublicAPI]
public static class ValueObjectsAccess
{
    public static MeterAccess Meter { get; } = new();

    public static SquareMeterAccess SquareMeter { get; } = new();

    public static KilogramAccess Kilogram { get; } = new();

    public static CubicMeterPerSecondAccess CubicMeterPerSecond { get; } = new();

    public static MeterPerSecondAccess MeterPerSecond { get; } = new();

    public static PascalAccess Pascal { get; } = new();

    public static RadianAccess Radian { get; } = new();

    public static ScalarPerMeterAccess ScalarPerMeter { get; } = new();
}
