/*
 * Describes an axis-aligned rectangle by its four corner points. It is built from explicit
 * corners, or as the extent of a set of points, and + merges two rectangles into the one enclosing
 * both. The parameterless value is an inverted rectangle: its lower-left corner sits at
 * Meter.MaxValue and its upper-right at Meter.MinValue. Adding it to any rectangle therefore
 * leaves that rectangle unchanged.
 */
using System.Collections.Generic;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Leaders;

public readonly struct LeaderElementBoundingPoints
{
    /// <summary>
    /// пустые точки чтобы нигде не заморачиваться с коллекцией bounding box
    /// </summary>
    public LeaderElementBoundingPoints()
    {
        // Here maxX and maxY start at the largest value and minX and minY at the smallest, which
        // gives the inverted starting rectangle.
        var maxX = Meter.MaxValue;
        var minX = Meter.MinValue;
        var maxY = Meter.MaxValue;
        var minY = Meter.MinValue;

        BottomLeft = new Position2D(maxX, maxY);
        BottomRight = new Position2D(minX, maxY);
        TopLeft = new Position2D(maxX, minY);
        TopRight = new Position2D(minX, minY);
    }

    internal LeaderElementBoundingPoints(Position2D bottomLeft, Position2D bottomRight, Position2D topLeft, Position2D topRight)
    {
        BottomLeft = bottomLeft;
        BottomRight = bottomRight;
        TopLeft = topLeft;
        TopRight = topRight;
    }

    internal LeaderElementBoundingPoints(IEnumerable<Position2D> points)
    {
        Guard.ThrowIf.Argument.IsNull(points, nameof(points));
        var maxX = Meter.MaxValue;
        var minX = Meter.MinValue;
        var maxY = Meter.MaxValue;
        var minY = Meter.MinValue;

        // Each point pulls maxX and maxY down and pushes minX and minY up, so maxX and maxY end as
        // the smallest coordinates. For example, (1,2) and (3,0) give BottomLeft (1,0),
        // BottomRight (3,0), TopLeft (1,2) and TopRight (3,2). An empty sequence yields the same
        // inverted rectangle as the parameterless constructor.
        foreach (Position2D point in points)
        {
            maxX = Meter.Min(maxX, point.X);
            maxY = Meter.Min(maxY, point.Y);
            minX = Meter.Max(minX, point.X);
            minY = Meter.Max(minY, point.Y);
        }

        BottomLeft = new Position2D(maxX, maxY);
        BottomRight = new Position2D(minX, maxY);
        TopLeft = new Position2D(maxX, minY);
        TopRight = new Position2D(minX, minY);
    }

    internal Position2D BottomLeft { get; }

    internal Position2D BottomRight { get; }

    internal Position2D TopLeft { get; }

    internal Position2D TopRight { get; }

    /// <summary>
    /// работает как сумма двух прямоугольников. При этом ничго другое не учитывается.
    /// </summary>
    public static LeaderElementBoundingPoints operator +(LeaderElementBoundingPoints first, LeaderElementBoundingPoints second)
    {
        // Each corner takes the minimum or maximum of both operands on its own side, so only the X
        // and Y extremes of the two rectangles affect the result.
        var bottomLeft = new Position2D(Meter.Min(first.BottomLeft.X, second.BottomLeft.X), Meter.Min(first.BottomLeft.Y, second.BottomLeft.Y));
        var bottomRight = new Position2D(Meter.Max(first.BottomRight.X, second.BottomRight.X), Meter.Min(first.BottomRight.Y, second.BottomRight.Y));
        var topLeft = new Position2D(Meter.Min(first.TopLeft.X, second.TopLeft.X), Meter.Max(first.TopLeft.Y, second.TopLeft.Y));
        var topRight = new Position2D(Meter.Max(first.TopRight.X, second.TopRight.X), Meter.Max(first.TopRight.Y, second.TopRight.Y));
        return new LeaderElementBoundingPoints(bottomLeft, bottomRight, topLeft, topRight);
    }
}
