using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// The member of <see cref="SpaceVectorExtensions"/> Eldeza.ServerUtils's trace connections provider calls that no file of the first
/// commit holds.
/// </summary>
public static partial class SpaceVectorExtensions
{
    /// <summary>
    /// The length of <paramref name="spaceVector"/> along <paramref name="direction"/> (a unit vector): its scalar
    /// projection, negative when it points against the direction.
    /// </summary>
    public static Meter DotProduct(this in SpaceVector spaceVector, in Vector3 direction) =>
        ValueObjectsAccess.Meter.FromMeter(spaceVector.ToVector3().DotProduct(direction));
}
