/*
 * Gives Money strict ordering operators that compare the ConventionalUnits amounts directly, with
 * no tolerance.
 */
namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Порядок денежных сумм.
/// </summary>
public static class MoneyComparisonExtensions
{
    extension(Money)
    {
        // Equal amounts make both > and < false.
        public static bool operator >(Money left, Money right) => left.ConventionalUnits > right.ConventionalUnits;

        public static bool operator <(Money left, Money right) => left.ConventionalUnits < right.ConventionalUnits;
    }
}
