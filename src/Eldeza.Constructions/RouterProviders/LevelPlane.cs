using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.RouterProviders;

/// <summary>
/// The plane of a level: the level's origin and its Z axis; heights are measured along that axis from the origin.
/// </summary>
public sealed class LevelPlane
{
    private readonly Position3D _origin;
    private readonly Vector3 _normal;

    private LevelPlane(Position3D origin, Vector3 normal)
    {
        _origin = origin;
        _normal = normal;
    }

    /// <summary>
    /// The plane of a level placed by <paramref name="levelPlacement"/>; none when the placement's Z axis has no length.
    /// </summary>
    public static bool TryCreate(TransformationMatrix levelPlacement, [NotNullWhen(true)] out LevelPlane? levelPlane)
    {
        Guard.ThrowIf.Argument.IsNull(levelPlacement, nameof(levelPlacement));

        var zAxis = levelPlacement.ZAxis;
        var length = Math.Sqrt(zAxis.X * zAxis.X + zAxis.Y * zAxis.Y + zAxis.Z * zAxis.Z);
        if (length < 1e-9)
        {
            levelPlane = null;
            return false;
        }

        levelPlane = new LevelPlane(levelPlacement.Translation, new Vector3(zAxis.X / length, zAxis.Y / length, zAxis.Z / length));
        return true;
    }

    /// <summary>
    /// The height of a point above the plane (negative below it).
    /// </summary>
    public Meter HeightOf(Position3D point) =>
        (point.X - _origin.X) * _normal.X + (point.Y - _origin.Y) * _normal.Y + (point.Z - _origin.Z) * _normal.Z;

    /// <summary>
    /// The point moved along the plane's normal to the given height above the plane.
    /// </summary>
    public Position3D MoveToHeight(Position3D point, Meter height)
    {
        var shift = height - HeightOf(point);
        return new Position3D(point.X + shift * _normal.X, point.Y + shift * _normal.Y, point.Z + shift * _normal.Z);
    }
}
