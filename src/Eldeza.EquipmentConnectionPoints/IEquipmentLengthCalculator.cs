using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.EquipmentConnectionPoints;

/// <summary>
/// Вычислитель длины пути внутри семейства оборудования между двумя его точками подключения.
/// </summary>
public interface IEquipmentLengthCalculator
{
    /// <summary>
    /// Возвращает длину пути внутри семейства между двумя его точками подключения.
    /// </summary>
    Distance GetLength(IPredefinedFamilyFacade familyFacade, ConnectionPointTag startTag, ConnectionPointTag endTag);
}
