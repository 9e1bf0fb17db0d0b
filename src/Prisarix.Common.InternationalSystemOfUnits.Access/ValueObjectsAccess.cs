/*
 * Holds one shared access object per unit type, created when the class is first used and returned
 * by read-only static properties. Callers reach conversions as
 * ValueObjectsAccess.Meter.ValueInMillimeter(...), and the unit extension methods attach to these
 * same access types; UnitValueExtensions.ValueInMillimeter itself calls through the Meter
 * property. None of the access classes declares a field, so sharing one instance carries no shared
 * state.
 */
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

    public static VoltAccess Volt { get; } = new();

    public static AmpereAccess Ampere { get; } = new();

    public static WattAccess Watt { get; } = new();

    public static OhmPerMeterAccess OhmPerMeter { get; } = new();

    public static OhmAccess Ohm { get; } = new();

    public static LumenAccess Lumen { get; } = new();

    public static CandelaPerSquareMeterAccess CandelaPerSquareMeter { get; } = new();

    public static ConventionalUnitsAccess ConventionalUnits { get; } = new();

    public static KilogramPerMeterAccess KilogramPerMeter { get; } = new();

    public static SecondAccess Second { get; } = new();

    public static MonthAccess Month { get; } = new();

    public static KelvinAccess Kelvin { get; } = new();

    /// <summary>
    /// These three scalar accessors only wrap constructors that throw outside the scalar's range;
    /// PositiveScalar also gets a non-throwing TryCreate extension.
    /// </summary>
    public static NonNegativeScalarAccess NonNegativeScalar { get; } = new();

    public static PositiveScalarAccess PositiveScalar { get; } = new();

    public static ZeroToOneScalarAccess ZeroToOneScalar { get; } = new();
}
