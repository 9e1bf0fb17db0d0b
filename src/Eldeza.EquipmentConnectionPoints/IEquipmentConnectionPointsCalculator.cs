using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.EquipmentConnectionPoints;

/// <summary>
/// Вычислитель точек подключения семейств оборудования одного типа фасада.
/// </summary>
public interface IEquipmentConnectionPointsCalculator
{
    /// <summary>
    /// Тип фасада семейства, точки которого вычисляются.
    /// </summary>
    Type FamilyFacadeType { get; }

    /// <summary>
    /// Теги точек подключения семейства.
    /// </summary>
    ConstantSet<ConnectionPointTag> ConnectionPointTags { get; }

    /// <summary>
    /// Возвращает точки подключения семейства, размещённого преобразованием.
    /// </summary>
    List<EquipmentConnectionPoint> GetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct collectedTransformation);
}
