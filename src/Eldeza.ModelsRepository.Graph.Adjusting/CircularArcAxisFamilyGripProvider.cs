/*
 * Supplies grips for axes whose trace segments are circular arcs; the mediator routes an axis here
 * when its TraceSegmentInterpolation is CircularArc. Each interpolation point is one grip. Both
 * move methods read the axis facade to bound-check the grip index and do nothing when it is out of
 * range. The composition path moves the point in global space together with the graphic model
 * family, while the family-only path moves it in local space.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.Graph;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Graph.Adjusting
{
    [AxisFamilyGripProvider]
    sealed class CircularArcAxisFamilyGripProvider : IAxisFamilyGripProvider
    {
        /// <summary>
        /// Key under which the mediator stores this provider, so no other provider may report
        /// CircularArc.
        /// </summary>
        public TraceSegmentInterpolation TraceSegmentInterpolation => TraceSegmentInterpolation.CircularArc;

        /// <summary>
        /// Every interpolation point of the arc is one grip, in the same order.
        /// </summary>
        public GripGroup GetGripGroup(IAxis axis)
        {
            Guard.ThrowIf.Argument.IsNull(axis);

            return new GripGroup(axis.InterpolationPoints);
        }

        public void MoveGripAtIndexInFamilyComposition(PredefinedFamily<IAxis> axisFamily, ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModelFamily, int gripNumber, SpaceVector shift)
        {
            var axis = axisFamily.Facade();

            // An out-of-range grip index is ignored silently rather than thrown, e.g. index 3 on
            // an axis with 3 interpolation points.
            if (gripNumber < 0 || axis.InterpolationPoints.Count <= gripNumber)
            {
                return;
            }

            axisFamily.MoveGripPointInGlobalSpace(gripNumber, shift, graphicModelFamily);
        }

        public void MoveGripAtIndexInFamily(PredefinedFamily<IAxis> axisFamily, int gripNumber, SpaceVector shift)
        {
            var axis = axisFamily.Facade();

            // Same silent bounds check as the composition variant.
            if (gripNumber < 0 || axis.InterpolationPoints.Count <= gripNumber)
            {
                return;
            }

            // No graphic model family is involved here, so the shift is applied in the axis
            // family's local space.
            axisFamily.MoveGripPointInLocalSpace(gripNumber, shift);
        }
    }
}
