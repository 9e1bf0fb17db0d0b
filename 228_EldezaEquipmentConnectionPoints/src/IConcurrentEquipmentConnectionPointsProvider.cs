using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.EquipmentConnectionPoints;

/// <summary>
/// Провайдер точек подключения оборудования.
/// </summary>
public interface IConcurrentEquipmentConnectionPointsProvider
{
    /// <summary>
    /// Возвращает точки подключения семейства, размещённого преобразованием; false, если у
    /// семейства нет точек подключения.
    /// </summary>
    bool TryGetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct transformation,
        out List<EquipmentConnectionPoint> points);

    /// <summary>
    /// Возвращает точки подключения семейства, размещённого преобразованием, или бросает
    /// исключение, если у семейства нет точек подключения.
    /// </summary>
    List<EquipmentConnectionPoint> GetPointsOrThrow(IPredefinedFamilyFacade facade,
        in TransformationMatrixStruct transformation);
}
