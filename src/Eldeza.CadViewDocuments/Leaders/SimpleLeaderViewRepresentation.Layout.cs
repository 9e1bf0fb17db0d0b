using Eldeza.CadViewEntities;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Leaders;

/// <summary>
/// Where the simple leader's four texts lie around its dividing line: the numerator above it, the
/// denominator below, the prefix before its start and the suffix after its end.
/// </summary>
public sealed partial class SimpleLeaderViewRepresentation
{
    /// <summary>
    /// Centred over the leader point, one scaled indent above the dividing line.
    /// </summary>
    private (LeaderElementBoundingPoints, Position2D) CalculateNumeratorText(IMText? mText, LeaderElementBoundingPoints dividingLine, Position2D position)
    {
        if (mText is null)
        {
            return (new LeaderElementBoundingPoints(), position);
        }

        Meter width = mText.ActualWidth().Meter;
        var textPoint = new Position2D(position.X - width / 2, dividingLine.BottomLeft.Y + GetScaledIndent());
        return (CalculateText(mText, textPoint, GetScaledTextHeight()), textPoint);
    }

    /// <summary>
    /// Centred under the leader point, its first line one scaled indent below the dividing line.
    /// </summary>
    private (LeaderElementBoundingPoints, Position2D) CalculateDenominatorText(IMText? mText, LeaderElementBoundingPoints dividingLine, Position2D position)
    {
        if (mText is null)
        {
            return (new LeaderElementBoundingPoints(), position);
        }

        Meter width = mText.ActualWidth().Meter;
        var textPoint = new Position2D(position.X - width / 2, dividingLine.BottomLeft.Y - GetScaledIndent() - GetScaledTextHeight());
        return (CalculateText(mText, textPoint, GetScaledTextHeight()), textPoint);
    }

    /// <summary>
    /// Before the dividing line's start, one scaled indent away, its first line centred on the line.
    /// </summary>
    private (LeaderElementBoundingPoints, Position2D) CalculateFrontText(IMText? mText, LeaderElementBoundingPoints dividingLine, Position2D position)
    {
        if (mText is null)
        {
            return (new LeaderElementBoundingPoints(), position);
        }

        Meter width = mText.ActualWidth().Meter;
        var textPoint = new Position2D(dividingLine.BottomLeft.X - GetScaledIndent() - width, position.Y - GetScaledTextHeight() / 2);
        return (CalculateText(mText, textPoint, GetScaledTextHeight()), textPoint);
    }

    /// <summary>
    /// After the dividing line's end, one scaled indent away, its first line centred on the line.
    /// </summary>
    private (LeaderElementBoundingPoints, Position2D) CalculateBackText(IMText? mText, LeaderElementBoundingPoints dividingLine, Position2D position)
    {
        if (mText is null)
        {
            return (new LeaderElementBoundingPoints(), position);
        }

        var textPoint = new Position2D(dividingLine.BottomRight.X + GetScaledIndent(), position.Y - GetScaledTextHeight() / 2);
        return (CalculateText(mText, textPoint, GetScaledTextHeight()), textPoint);
    }
}
