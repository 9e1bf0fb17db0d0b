using Prisarix.Common.ValueObjects.Geometry.Projection;
using System.Numerics;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Интерфейс, описывающий спроецированную сцену на плоскость.
/// </summary>
internal interface IConcurrentHiddenLineRemovalProjector {
  /// <summary>
  /// Проецирует сцену на плоскость.
  /// </summary>
  /// <param name="scene">Сцена из треугольников, спроецированная на плоскость.</param>
  /// <param name="viewDirection">Направление камеры.</param>
  /// <param name="cancellationToken">Токен отмены операции.</param>
  /// <returns>Результат проецирования.</returns>
  /// <exception cref="ProjectionBuildException">Исключительная ситуация при построении проекции..</exception>
  ProjectionResult Project(Scene scene, Vector3 viewDirection, CancellationToken cancellationToken = default);
}
