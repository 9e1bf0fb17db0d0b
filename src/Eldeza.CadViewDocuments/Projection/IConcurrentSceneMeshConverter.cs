using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Интерфейс, описывающий сцену из треугольников.
/// </summary>
public interface IConcurrentSceneMeshConverter
{
  /// <summary>
  /// Подготавливает сцену из треугольников для дальнейшего проецирования.
  /// </summary>
  /// <param name="graphicParts">Блоки, содержащие геометрию для текущей сети.</param>
  /// <returns>Объект, описывающий сцену.</returns>
  Scene BuildScene(ProjectionGraphicParts graphicParts);
}
