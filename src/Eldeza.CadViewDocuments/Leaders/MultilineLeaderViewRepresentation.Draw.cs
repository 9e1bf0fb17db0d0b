using System;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments.Leaders;

/// <summary>
/// The multiline leader's rows of text and its extension line.
/// </summary>
internal sealed partial class MultilineLeaderViewRepresentation
{
    /// <summary>
    /// One row per line, stacked from the dividing line up, the first line at the top; each text
    /// sits at its cell's middle, one scaled indent inside the line's end on the side it is
    /// attached to. A text wipeout is drawn under its text.
    /// </summary>
    private void DrawText(IGiWorldDraw worldDraw, LeaderElementBoundingPoints dividingLinePoints, Meter cellHeight)
    {
        var leader = GetFamilyOrThrow();
        var indent = GetScaledIndent();
        var x = leader.DisplayMode switch
        {
            LeaderDisplayMode.Left => dividingLinePoints.BottomRight.X - indent,
            LeaderDisplayMode.Right => dividingLinePoints.BottomLeft.X + indent,
            _ => throw new ArgumentOutOfRangeException(nameof(leader.DisplayMode), leader.DisplayMode, null)
        };
        var geometry = worldDraw.Geometry();
        for (var index = 0; index < _mTexts.Count; index++)
        {
            var mText = _mTexts[index];
            if (mText is null)
            {
                continue;
            }

            var row = _mTexts.Count - 1 - index;
            var textPoint = new Position3D(x, dividingLinePoints.BottomLeft.Y + cellHeight * row + cellHeight / 2, Meter.Zero);
            using var _ = geometry.UsingModelTransform(TransformationMatrixStruct.Identity.WithTranslation(textPoint));
            if (leader.HideBackground == Wipeout.TextOnly && _mTextWipeouts is not null && _mTextWipeouts[index] is { } wipeout)
            {
                worldDraw.DrawMText(wipeout);
            }

            worldDraw.DrawMText(mText);
        }
    }

    /// <summary>
    /// The extension line from the frame's bottom corner on the leader's side to its end.
    /// </summary>
    private void DrawExtensionLine(IGiWorldDraw worldDraw, IGiGeometry geometry, LeaderElementBoundingPoints framePoints, Position2D extensionLinePosition)
    {
        var leader = GetFamilyOrThrow();
        if (!leader.HasExtensionLine)
        {
            return;
        }

        var edgePoint = leader.DisplayMode switch
        {
            LeaderDisplayMode.Left => framePoints.BottomLeft,
            LeaderDisplayMode.Right => framePoints.BottomRight,
            _ => throw new ArgumentOutOfRangeException(nameof(leader.DisplayMode), leader.DisplayMode, null)
        };
        DrawExtensionLineWithType(worldDraw, geometry, edgePoint, extensionLinePosition);
    }
}
