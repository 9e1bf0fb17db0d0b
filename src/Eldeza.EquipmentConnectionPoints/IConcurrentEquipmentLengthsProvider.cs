using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.EquipmentConnectionPoints;

/// <summary>
/// Провайдер длин неделимых участков внутри семейств оборудования.
/// </summary>
public interface IConcurrentEquipmentLengthsProvider
{
    /// <summary>
    /// Возвращает длину пути внутри семейства между двумя его точками подключения; false, если
    /// для семейства она не известна.
    /// </summary>
    bool TryGetLength(IPredefinedFamilyFacade facade, ConnectionPointTag startTag, ConnectionPointTag endTag,
        out Distance length);
}
