/*
 * Formats a weight in kilograms with at most three decimals; a value that rounds to zero, such as
 * 0.0004, prints "0".
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification;

internal static class WeightExtensions
{
    public static string ToFormattedString(this Weight weight)
    {
        IsNull(weight);
        return ValueObjectsAccess.Kilogram.ValueInKilogram(weight.Kilogram).ToString("0.###;-0.###;0");
    }
}
