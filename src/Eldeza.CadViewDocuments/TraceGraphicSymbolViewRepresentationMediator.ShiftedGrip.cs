using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The symbol drawn while one of its grips is dragged.
/// </summary>
internal sealed partial class TraceGraphicSymbolViewRepresentationMediator
{
    /// <summary>
    /// Draws the symbol with the dragged grip moved by the offset, in the symbol's line type and
    /// transformation; nothing without an axis or data.
    /// </summary>
    private void TryDrawGraphicSymbolWithShiftedGrip(IGiWorldDraw worldDraw, InstanceGrip grip, SpaceVector gripOffset)
    {
        var traceGraphicSymbolData = DataCacheSlice;
        if (_axisFamily is null || traceGraphicSymbolData is null)
        {
            return;
        }

        using var traits = worldDraw.SubEntityTraits().NewTraits();
        traits.SetLineType(LineTypeConverter.Convert(traceGraphicSymbolData.LineType));

        var representation = _traceGraphicSymbolRepresentations[_axisFamily.TraceSegmentInterpolation];
        var geometry = worldDraw.Geometry();
        var transformation = Transformation;
        using var t = geometry.UsingModelTransform(in transformation);
        representation.Draw(_axisFamily, traceGraphicSymbolData, geometry, grip, gripOffset);
    }
}
