using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
  /// <summary>
  /// The space sphere's extent in its own frame, as its view representation draws and bounds it.
  /// </summary>
  internal static class SpaceSphereExtensions
  {
    /// <summary>
    /// The cube around the sphere's radius, centred on its own origin; its transformation places it.
    /// </summary>
    public static BoundingBox3D GetBoundBox(this ISpaceSphere sphere)
    {
      Guard.ThrowIf.Argument.IsNull(sphere, nameof(sphere));

      Meter radius = sphere.Radius.Meter;

      return new BoundingBox3D(new Position3D(radius, radius, radius), new Position3D(-radius, -radius, -radius));
    }
  }
}
