/*
 * Converts a Month to its int count and back without scaling.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class MonthAccess
{
    public int ValueInMonth(Month month) => month.Value;

    public Month FromMonth(int value) => new(value);
}
