/*
 * Builds flat profile outlines for a pipe of ellipse or rectangle shape, as lists of points in a
 * plane with zero third coordinate. Each public Create overload checks width and height, then
 * passes segment counts, a start rotation and optional hole settings to one private dispatcher.
 * The dispatcher picks the ellipse or rectangle builder and wraps each raw point list in a
 * ProfileContour. Without holes, either builder returns a single closed loop. With holes, the
 * outline is split at each hole into separate open contours.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

public sealed partial class ProfileContour
{
    private const int EllipseProfileSegmentsCount = 32;
    private const int RectProfileSegmentsCount = 4;
    /// <summary>
    /// Only the overloads without holes use this start rotation; the overload with holes starts the
    /// ellipse at Angle.Zero.
    /// </summary>
    private static readonly Angle EllipseAdditionalRotation = Angle.QuarterPi;

    public IReadOnlyList<Position3D> Vertices { get; }

    private ProfileContour(IReadOnlyList<Position3D> vertices)
    {
        Vertices = vertices;
    }

    public static ProfileContour Create(
        PipeProfileType profileType,
        Length width,
        Length height)
    {
        Guard.ThrowIf.Argument.IsNull(width);
        Guard.ThrowIf.Argument.IsNull(height);
        // Single is safe here because with no holes both builders return exactly one contour.
        return Create(profileType, width, height, EllipseProfileSegmentsCount, RectProfileSegmentsCount, EllipseAdditionalRotation).Single();
    }

    public static ProfileContour Create(
        PipeProfileType profileType,
        Length width,
        Length height,
        int segmentsCount)
    {
        Guard.ThrowIf.Argument.IsNull(width);
        Guard.ThrowIf.Argument.IsNull(height);
        return Create(profileType, width, height, segmentsCount, segmentsCount, EllipseAdditionalRotation).Single();
    }

    public static IReadOnlyList<ProfileContour> Create(
        PipeProfileType profileType,
        Length width,
        Length height,
        Distance holeSize,
        uint holesCount)
    {
        Guard.ThrowIf.Argument.IsNull(width);
        Guard.ThrowIf.Argument.IsNull(height);
        // An ellipse yields one contour per hole, for any hole count. A rectangle has at most four
        // hole positions, so any count above four gives four contours.
        return Create(profileType, width, height, EllipseProfileSegmentsCount, RectProfileSegmentsCount, Angle.Zero, holeSize, holesCount).ToArray();
    }

    private static IEnumerable<ProfileContour> Create(
        PipeProfileType profileType,
        Length width,
        Length height,
        int ellipseProfileSegmentsCount,
        int rectProfileSegmentsCount,
        Angle additionalRotation,
        Distance holeSize = default,
        uint holesCount = 0)
    {
        var contours = profileType switch
        {
            PipeProfileType.Ellipse => CreateEllipseContours(width, height, ellipseProfileSegmentsCount, additionalRotation, holeSize, holesCount),
            PipeProfileType.Rect => CreateRectangleContours(width, height, rectProfileSegmentsCount, holeSize, holesCount),
            _ => throw new ArgumentOutOfRangeException(nameof(profileType), profileType, null),
        };

        foreach (var contour in contours)
        {
            yield return new ProfileContour(contour);
        }
    }

    private static List<List<Position3D>> CreateEllipseContours(
        Length width,
        Length height,
        int interpolationPointsCount,
        Angle additionalRotation,
        Distance holeSize,
        uint holesCount)
    {
        var ratio = width / height;
        if (holesCount == 0)
        {
            holeSize = Distance.Zero;
        }
        // This is the angular half-width of each hole: the arcsine of holeSize over width, scaled
        // by width/height. It becomes zero when there are no holes, because holeSize was just
        // reset.
        var holeAngle = Angle.Asin(holeSize / width) * ratio;
        int hcnt = (int) (holesCount == 0 ? 1 : holesCount);
        var result = new List<List<Position3D>>(hcnt);
        Meter xRadius = width / 2;
        Meter yRadius = height / 2;
        Angle sector = holesCount == 0 ? Angle.TwoPi : Angle.TwoPi / holesCount;
        // With holes, each arc gets one extra point so it ends at the far edge of its hole.
        // Without holes the end point is left out so the start is not repeated. For example, with
        // 32 points and no holes the step is 2π/32 and the points run from π/4 to π/4+31π/16.
        var inc = holesCount == 0 ? 0 : 1;
        for (int j = 0; j < hcnt; j++)
        {
            var holeBeginAngle = j * sector + holeAngle + additionalRotation;
            var interpolationAngle = (sector - holeAngle * 2) / interpolationPointsCount;
            var contour = new List<Position3D>(interpolationPointsCount);
            for (int i = 0; i < interpolationPointsCount + inc; i++)
            {
                var pointAngle = holeBeginAngle + interpolationAngle * i;
                // The first coordinate runs along the height and the second along the width, so
                // angle zero maps to (0, xRadius), matching the rectangle corners below.
                var interpolationPoint = new Position3D(
                    Radian.Sin(pointAngle.Radian) * yRadius,
                    Radian.Cos(pointAngle.Radian) * xRadius,
                    Meter.Zero);
                contour.Add(interpolationPoint);
            }
            result.Add(contour);
        }
        return result;
    }

    private static List<List<Position3D>> CreateRectangleContours(
        Length width, 
        Length height,
        int segmentsCount,
        Distance holeSize,
        uint holesCount)
    {
        var result = new List<List<Position3D>>();
        Meter xRadius = width / 2;
        Meter yRadius = height / 2;

        Position3D bottomLeft = new(-yRadius, xRadius, Meter.Zero);
        Position3D topLeft = new(yRadius, xRadius, Meter.Zero);
        Position3D topRight = new(yRadius, -xRadius, Meter.Zero);
        Position3D bottomRight = new(-yRadius, -xRadius, Meter.Zero);
        Meter halfHoleSize = holeSize / 2;
        // This is integer division, so the default count of 4 gives one step per side and any
        // count below 4 gives zero.
        int segmentsPerSideCount = segmentsCount / 4;

        var vertices = StartNewSegment();

        List<Position3D> StartNewSegment()
        {
            var segment = new List<Position3D>();
            result.Add(segment);
            return segment;
        }

        // AddHole reassigns the captured vertices list, so every later side goes into the new
        // contour that starts after the hole.
        void AddHole(Position3D segmentBegin, Position3D holeBegin, Position3D holeEnd, Position3D segmentEnd)
        {
            vertices.AddRange(InterpolateForRectProfile(segmentBegin, holeBegin, segmentsPerSideCount));
            vertices.Add(holeBegin);
            vertices = StartNewSegment();
            vertices.AddRange(InterpolateForRectProfile(holeEnd, segmentEnd, segmentsPerSideCount));
        }

        // The sides are walked top, right, bottom, left, starting at topLeft. Holes are placed on
        // the left side when the count is at least 1, the right at 2, the top at 3 and the bottom
        // at 4.
        if (holesCount > 2)
        {
            var hole2Begin = new Position3D(yRadius, halfHoleSize, Meter.Zero);
            var hole2End = new Position3D(yRadius, -halfHoleSize, Meter.Zero);

            AddHole(topLeft, hole2Begin, hole2End, topRight);
        }
        else
        {
            vertices.AddRange(InterpolateForRectProfile(topLeft, topRight, segmentsPerSideCount));
        }

        if (holesCount > 1)
        {
            var hole1Begin = new Position3D(halfHoleSize, -xRadius, Meter.Zero);
            var hole1End = new Position3D(-halfHoleSize, -xRadius, Meter.Zero);

            AddHole(topRight, hole1Begin, hole1End, bottomRight);
        }
        else
        {
            vertices.AddRange(InterpolateForRectProfile(topRight, bottomRight, segmentsPerSideCount));
        }

        if (holesCount > 3)
        {
            var hole4Begin = new Position3D(-yRadius, -halfHoleSize, Meter.Zero);
            var hole4End = new Position3D(-yRadius, halfHoleSize, Meter.Zero);

            AddHole(bottomRight, hole4Begin, hole4End, bottomLeft);
        }
        else
        {
            vertices.AddRange(InterpolateForRectProfile(bottomRight, bottomLeft, segmentsPerSideCount));
        }

        if (holesCount > 0)
        {
            var hole0Begin = new Position3D(-halfHoleSize, xRadius, Meter.Zero);
            var hole0End = new Position3D(halfHoleSize, xRadius, Meter.Zero);

            AddHole(bottomLeft, hole0Begin, hole0End, topLeft);
        }
        else
        {
            vertices.AddRange(InterpolateForRectProfile(bottomLeft, topLeft, segmentsPerSideCount));
        }

        // закрываем последний сегмент
        if (result.Count > 1)
        {
            // The last contour ends at topLeft and the first starts there, so the two are joined
            // into one. For example, with one hole the result is a single contour from hole0End
            // through topLeft, the top, right and bottom sides, ending at hole0Begin.
            result[0].InsertRange(0, result[^1]);
            result.RemoveAt(result.Count - 1);
        }

        return result;
    }
}
