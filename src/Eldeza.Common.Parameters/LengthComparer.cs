using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Common.Parameters;

/// <summary>
/// Compares lengths by their meters rounded to the given number of decimal digits, so that lengths that differ past
/// them are one key (Eldeza.CadViewDocuments's caching sphere tessellator keeps one mesh per such radius).
/// </summary>
public sealed class LengthComparer : IEqualityComparer<Length>
{
    private readonly int _digits;

    public LengthComparer(int digits)
    {
        Guard.ThrowIf.Argument.Negative(digits);

        _digits = digits;
    }

    public bool Equals(Length x, Length y) => Round(x) == Round(y);

    public int GetHashCode(Length obj) => Round(obj).GetHashCode();

    private double Round(Length length) => Math.Round(length.Meter.ValueInMeter(), _digits);
}
