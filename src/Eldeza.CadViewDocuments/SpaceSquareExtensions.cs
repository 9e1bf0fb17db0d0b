using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
  /// <summary>
  /// The space square's ("Cube") extent in its own frame, as its view representation draws and bounds it.
  /// </summary>
  internal static class SpaceSquareExtensions
  {
    /// <summary>
    /// The cube of the square's side length centred on its own origin; its transformation places it.
    /// </summary>
    public static BoundingBox3D GetBoundBox(this ISpaceSquare square)
    {
      Guard.ThrowIf.Argument.IsNull(square, nameof(square));

      Meter halfSide = square.SideLength.Meter / 2;

      return new BoundingBox3D(new Position3D(halfSide, halfSide, halfSide), new Position3D(-halfSide, -halfSide, -halfSide));
    }
  }
}
