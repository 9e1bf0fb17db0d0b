using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes
{
    public static partial class JointElementHelper
    {
        /// <summary>
        /// The angle between the Z axes of two connection points of one fitting, when both lie in one plane
        /// (the second's origin at no height from the plane of the two Z axes through the first's origin);
        /// otherwise no joint can turn one onto the other and false is returned.
        /// </summary>
        public static bool TryCalculateJointAngle(TransformationMatrix from, TransformationMatrix to, out Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(from);
            Guard.ThrowIf.Argument.IsNull(to);

            var (heightDifference, _) = CalculateHeightDifference(from, to);
            if (!heightDifference.Equals(Meter.Zero, Meter.Epsilon))
            {
                angle = default;
                return false;
            }

            angle = from.ZAxis.AngleTo(to.ZAxis);
            return true;
        }
    }
}
