/*
 * Builds an eleven-stop table that maps speeds to colors and exposes it through DefaultTable as an
 * IReadOnlyList. The table is built once, during the type's static initialization. The stops rise
 * in speed from zero to 12 m/s, and each one carries one of the sRGB colors declared below.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.HVAC.ValueObjects;

public static class ColorTableDefaultValueProvider
{
    private static IReadOnlyList<SpeedColorPair> GetDefaultTable()
    {
        // The capacity of 11 matches the entry count. Entries run in ascending speed: 0, then
        // twice Speed.Epsilon (a stop just above zero), then 2 to 9 m/s in 1 m/s steps, then 12
        // m/s. An invalid value passed to CreateOrThrow would throw inside the static initializer,
        // so it would surface as a TypeInitializationException on first access.
        return new List<SpeedColorPair>(11)
        {
            new(Speed.Zero,                                                     Yellow),
            new(Speed.CreateOrThrow(2d * Speed.Epsilon),                        SoftGreen),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(2d)), VividCyan),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(3d)), StrongCyan),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(4d)), PureCyan),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(5d)), PureBlue),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(6d)), VividBlue),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(7d)), VividOrange),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(8d)), Orange),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(9d)), VividRed),
            new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(12d)), VividMagenta),
        };
    }

    private static readonly Color Yellow        = Color.FromSRgb(255,  242,   0, 255);
    private static readonly Color SoftGreen     = Color.FromSRgb(193, 253, 131, 255);
    private static readonly Color VividCyan     = Color.FromSRgb(  1, 254,  65, 255);
    private static readonly Color StrongCyan    = Color.FromSRgb(  0, 205,  52, 255);
    private static readonly Color PureCyan      = Color.FromSRgb(  0, 190, 251, 255);
    private static readonly Color PureBlue      = Color.FromSRgb(  0, 129, 254, 255);
    private static readonly Color VividBlue     = Color.FromSRgb(  2,  62, 255, 255);
    private static readonly Color VividOrange   = Color.FromSRgb(255, 189,   3, 255);
    private static readonly Color Orange        = Color.FromSRgb(255, 128,   1, 255);
    private static readonly Color VividRed      = Color.FromSRgb(254,  63,   2, 255);
    private static readonly Color VividMagenta  = Color.FromSRgb(250,   2, 255, 255);

    /// <summary>
    /// This must stay below the color fields. Static initializers run in textual order, so moving
    /// it above them would build the table before the colors are assigned.
    /// </summary>
    public static IReadOnlyList<SpeedColorPair> DefaultTable { get; } = GetDefaultTable();
}
