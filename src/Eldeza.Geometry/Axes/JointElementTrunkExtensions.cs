using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// The trunk of a joint element that can be incut into a trace across it (a branch joint, with a trunk length).
/// </summary>
public static class JointElementTrunkExtensions
{
    /// <summary>
    /// The middle of the trunk: from the From side along its Z axis by half the trunk length (the element's
    /// translation runs along From's Z axis, <see cref="JointElement"/>). False for an element with no trunk.
    /// </summary>
    public static bool TryGetTrunkCenter(this in JointElement jointElement, out Position3D center)
    {
        if (jointElement.TrunkLength.Equals(Distance.Zero, Distance.Epsilon))
        {
            center = default;
            return false;
        }

        var from = jointElement.From.Matrix;
        var direction = from.ZAxis;
        var halfLength = jointElement.TrunkLength.Meter * 0.5;
        var origin = from.Translation;
        center = new Position3D(origin.X + halfLength * direction.X, origin.Y + halfLength * direction.Y, origin.Z + halfLength * direction.Z);
        return true;
    }
}
