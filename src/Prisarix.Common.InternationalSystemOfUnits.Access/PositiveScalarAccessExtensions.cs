using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Creates positive scalars from plain numbers without throwing.
/// </summary>
[PublicAPI]
public static class PositiveScalarAccessExtensions
{
    /// <summary>
    /// Creates the scalar; <see langword="false"/> for a number the scalar's constructor refuses
    /// (infinity, NaN, below the minimum).
    /// </summary>
    public static bool TryCreate(this PositiveScalarAccess access, double value, out PositiveScalar result)
    {
        if (double.IsFinite(value) && !value.Less(InternationalSystemOfUnitsConstants.PositiveScalar.MinValue))
        {
            result = new PositiveScalar(value);
            return true;
        }

        result = PositiveScalar.MinValue;
        return false;
    }
}
