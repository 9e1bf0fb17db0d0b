using Eldeza.HVAC.ValueObjects;
using Prisarix.Collections.WriteProtected.Constant.Set;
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

    /// <summary>
    /// Возвращает теги точек подключения семейств с фасадом указанного типа или бросает исключение, если для него
    /// нет вычислителя точек подключения.
    /// </summary>
    ConstantSet<ConnectionPointTag> GetConnectionPointTagsOrThrow(Type familyFacadeType);
}
