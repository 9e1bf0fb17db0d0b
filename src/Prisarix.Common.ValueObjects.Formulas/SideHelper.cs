using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

public static class SideHelper
{
    /// <summary>
    /// Built once and shared by every call to the helper.
    /// </summary>
    private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1);

    /// <summary>
    /// True when the two points lie on the same side of the line through lineStart and lineEnd
    /// (in their common plane), or one of them lies on it.
    /// </summary>
    public static bool SameSide(in Position3D firstPoint, in Position3D secondPoint, in Position3D lineStart, in Position3D lineEnd)
    {
        var line = ToVector(lineStart, lineEnd);
        var firstCross = line.CrossProduct(ToVector(lineStart, firstPoint));
        var secondCross = line.CrossProduct(ToVector(lineStart, secondPoint));

        return firstCross.DotProduct(secondCross) >= 0;
    }

    /// <summary>
    /// The vector from one point to another, in metres.
    /// </summary>
    internal static Vector3 ToVector(in Position3D from, in Position3D to) =>
        new((to.X - from.X) / OneMeter, (to.Y - from.Y) / OneMeter, (to.Z - from.Z) / OneMeter);
}
