/*
 * Internal contract for grips on axis families, tied to one TraceSegmentInterpolation. It builds a
 * grip group from an axis and moves the grip at a given index by a shift, either in the axis
 * family alone or together with a graphic-model family.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Container;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

internal interface IAxisFamilyGripProvider
{
    TraceSegmentInterpolation TraceSegmentInterpolation { get; }
    GripGroup GetGripGroup(IAxis axis);

    void MoveGripAtIndexInFamilyComposition(PredefinedFamily<IAxis> axisFamily,
        ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModelFamily, int gripNumber, SpaceVector shift);

    void MoveGripAtIndexInFamily(PredefinedFamily<IAxis> axisFamily, int gripNumber, SpaceVector shift);
}
