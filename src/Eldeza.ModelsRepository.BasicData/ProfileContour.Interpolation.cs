using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

public sealed partial class ProfileContour
{
    /// <summary>
    /// Points splitting the side from <paramref name="begin"/> to <paramref name="end"/> into
    /// <paramref name="segmentsCount"/> equal parts: the begin point and the inner points, without
    /// the end point, which starts the next side.
    /// </summary>
    private static IEnumerable<Position3D> InterpolateForRectProfile(Position3D begin, Position3D end, int segmentsCount)
    {
        for (var i = 0; i < segmentsCount; i++)
        {
            var part = (double) i / segmentsCount;
            yield return new Position3D(
                begin.X + (end.X - begin.X) * part,
                begin.Y + (end.Y - begin.Y) * part,
                begin.Z + (end.Z - begin.Z) * part);
        }
    }
}
