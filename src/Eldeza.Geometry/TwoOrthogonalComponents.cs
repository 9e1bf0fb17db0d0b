using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry
{
  /// <summary>
  /// Два компонента вектора напряжений:<br/>
  /// перпендикулярный к элементу и проекция на элемент
  /// </summary>
  public readonly record struct TwoOrthogonalComponents(
    SpaceVector ProjectionOntoElement,
    SpaceVector PerpendicularToElement
  );
}
