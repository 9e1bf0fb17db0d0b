using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
  /// <summary>
  /// The space sphere's extent in its product instance's frame, as its view representation bounds it.
  /// </summary>
  internal static class SpaceSphereExtensions
  {
    /// <summary>
    /// The box of the sphere: its centre, where its transformation places its origin, give or take its radius on each
    /// axis (a turn leaves a sphere's box as it is).
    /// </summary>
    public static BoundingBox3D GetBoundBox(this ISpaceSphere sphere)
    {
      Guard.ThrowIf.Argument.IsNull(sphere, nameof(sphere));

      Meter radius = sphere.Radius.Meter;
      Position3D centre = sphere.Transformation.Translation;

      return new BoundingBox3D(new Position3D(centre.X + radius, centre.Y + radius, centre.Z + radius),
        new Position3D(centre.X - radius, centre.Y - radius, centre.Z - radius));
    }
  }
}
