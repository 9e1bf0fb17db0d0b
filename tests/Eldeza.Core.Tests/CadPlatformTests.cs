/*
 * Checks that growing an extents box widens each axis independently, so the result can be a corner
 * that no input point has.
 */
using Eldeza.CadPlatform.CadObjectInheritors;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

public sealed class CadPlatformTests
{
    private static Position3D P(double x, double y, double z) => new(x.FromMeter(), y.FromMeter(), z.FromMeter());

    [Fact]
    public void Extents_widen_each_axis_on_its_own()
    {
        var extents = new DbExtents(P(1, 1, 1), P(0, 0, 0));

        // Each axis takes its own minimum and maximum over all four points. The x values 1, 0, 2,
        // 0.5 give 0 and 2, y gives -1 and 1, and z gives 0 and 1.
        extents.AddExtents(new DbExtents(P(2, -1, 0.5), P(0.5, 0.5, 0.5)));

        Assert.Equal(P(0, -1, 0), extents.Min);
        Assert.Equal(P(2, 1, 1), extents.Max);
    }
}
