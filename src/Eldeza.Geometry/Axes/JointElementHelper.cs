/*
 * Computes the signed height offset between two frames, measured from the From origin to the To
 * origin along the cross product of their Z axes, and returns that direction normalized.
 */
#nullable enable

using System;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.GraphicPrimitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes
{
    public static partial class JointElementHelper
    {
        private static (Meter HeightDifference, Vector3 PlaneExtrusion) CalculateHeightDifference(
            TransformationMatrix from, TransformationMatrix to)
        {
            var heightDirection = from.ZAxis.CrossProduct(to.ZAxis);
            // When the Z axes are parallel the cross product is zero, so the From Y axis is used
            // instead.
            if (heightDirection.IsZero())
            {
                heightDirection = from.YAxis;
            }

            return (PlaneGeometryHelper.GetSignDistanceToPlane(from.Translation, heightDirection, to.Translation),
                heightDirection.Normalize());
        }
    }
}
