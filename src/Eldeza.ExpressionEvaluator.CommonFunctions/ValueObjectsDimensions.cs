/*
 * Holds lowercase unit symbol strings for value object dimensions as compile-time constants that
 * are visible only inside this assembly.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

internal static class ValueObjectsDimensions
{
    internal const string Millimeter = "mm";
    internal const string SquareMillimeter = "mm2";
    internal const string CubicMillimeter = "mm3";
    /// <summary>
    /// The symbols are not unique: Meter and Month are both "m", so a lookup by symbol alone cannot
    /// tell them apart.
    /// </summary>
    internal const string Meter = "m";
    internal const string SquareMeter = "m2";
    internal const string CubicMeter = "m3";
    internal const string Kilometer = "km";
    internal const string Radian = "rad";
    internal const string Degree = "deg";
    internal const string Kilogram = "kg";
    internal const string Gram = "g";
    internal const string Pascal = "pa";
    internal const string Second = "s";
    internal const string Hour = "h";
    /// <summary>
    /// Celsius and Candela share the symbol "c", so these two cannot be told apart by their symbol
    /// either.
    /// </summary>
    internal const string Celsius = "c";
    internal const string Kelvin = "k";
    internal const string Volt = "v";
    internal const string Ampere = "a";
    internal const string Ohm = "ohm";
    internal const string Wat = "w";
    internal const string Lumen = "l";
    internal const string Candela = "c";
    internal const string Month = "m";
}
