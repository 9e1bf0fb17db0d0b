using System;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Leaders;

/// <summary>
/// Where the slope leader's sign, text and the line under the text lie.
/// </summary>
internal sealed partial class SlopeLeaderViewRepresentation
{
    /// <summary>
    /// The slope sign: a base of two scaled text heights from the leader point toward the side the
    /// leader is drawn to, and the slope rising one text height over it.
    /// </summary>
    private (LeaderElementBoundingPoints SlopeBounds, Position2D SecondPoint, Position2D TopPoint) CalculateSlope(ISlopeLeader leader, Position2D leaderPosition)
    {
        Meter size = GetScaledTextHeight();
        Meter run = leader.DisplayMode switch
        {
            LeaderDisplayMode.Left => -size * 2,
            LeaderDisplayMode.Right => size * 2,
            _ => throw new ArgumentOutOfRangeException(nameof(leader.DisplayMode), leader.DisplayMode, null)
        };
        var secondPoint = new Position2D(leaderPosition.X + run, leaderPosition.Y);
        var topPoint = new Position2D(leaderPosition.X + run, leaderPosition.Y + size);
        return (new LeaderElementBoundingPoints(new[] { leaderPosition, secondPoint, topPoint }), secondPoint, topPoint);
    }

    /// <summary>
    /// The text beside the slope sign, one scaled indent away on the side the leader is drawn to, its
    /// bottom at the sign's base; with no text, a point there.
    /// </summary>
    private (LeaderElementBoundingPoints TextBounds, Position2D TextPosition) CalculateText(IMText? mText, ISlopeLeader leader, LeaderElementBoundingPoints slopeBounds)
    {
        var indent = GetScaledIndent();
        var textPosition = leader.DisplayMode switch
        {
            LeaderDisplayMode.Left => new Position2D(slopeBounds.BottomLeft.X - indent, slopeBounds.BottomLeft.Y),
            LeaderDisplayMode.Right => new Position2D(slopeBounds.BottomRight.X + indent, slopeBounds.BottomRight.Y),
            _ => throw new ArgumentOutOfRangeException(nameof(leader.DisplayMode), leader.DisplayMode, null)
        };
        if (mText is null)
        {
            return (new LeaderElementBoundingPoints(new[] { textPosition }), textPosition);
        }

        // Bottom-left attached text runs right of its point, bottom-right attached text left of it.
        Meter width = mText.ActualWidth().Meter;
        Meter height = mText.ActualHeight().Meter;
        var farX = leader.DisplayMode == LeaderDisplayMode.Left ? textPosition.X - width : textPosition.X + width;
        var bounds = new LeaderElementBoundingPoints(new[] { textPosition, new Position2D(farX, textPosition.Y + height) });
        return (bounds, textPosition);
    }

    /// <summary>
    /// The line under the text, along the text's bottom edge.
    /// </summary>
    private static LeaderElementBoundingPoints CalculateDividingLine(LeaderElementBoundingPoints textBoundingPoints) =>
        new(new[] { textBoundingPoints.BottomLeft, textBoundingPoints.BottomRight });
}
