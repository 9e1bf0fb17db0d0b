using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

public static partial class TransformationMatrixStructExtensions
{
  /// <summary>
  /// Обе системы координат лежат на одной прямой: их оси Z параллельны, и начало второй лежит на оси Z первой.
  /// </summary>
  public static bool ArePointsAligned(this TransformationMatrix first, TransformationMatrix second)
  {
    Guard.ThrowIf.Argument.IsNull(first);
    Guard.ThrowIf.Argument.IsNull(second);

    var firstDirection = first.ZAxis;
    if (!firstDirection.IsParallel(second.ZAxis, 1e-5))
      return false;

    var secondPosition = second.Translation;
    return secondPosition.NearestPointAtLine(first.Translation, firstDirection).Equals(secondPosition, Meter.Epsilon);
  }
}
