using Eldeza.CadViewEntities;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.CadViewEntities: a model point laid onto the drawing plane of a projected view.
/// </summary>
public sealed class ZAxisProjectionTests
{
    [Fact]
    public void A_point_projects_onto_the_z_plane_keeping_x_and_y()
    {
        var m = ValueObjectsAccess.Meter;

        var projected = new WorldToZPlaneProjection().GetProjectionInPlane(new Position3D(m.FromMeter(1), m.FromMeter(2), m.FromMeter(3)));

        Assert.Equal(new Position3D(m.FromMeter(1), m.FromMeter(2), m.FromMeter(0)), projected);
    }
}
