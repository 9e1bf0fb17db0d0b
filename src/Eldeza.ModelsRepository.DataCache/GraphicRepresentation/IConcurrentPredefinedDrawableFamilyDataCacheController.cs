using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.GraphicRepresentation;

/// <summary>
///     потокобезопасно управляет записями кэша с семействами, представленными в виде постоянных значений, таких как
///     графические объекты (символы), базовые контуры и т. д.
/// </summary>
public interface IConcurrentPredefinedDrawableFamilyDataCacheController
{
    /// <summary>
    ///     Получает запись кеша для семейства с указанным ID или создает новую, если не существует
    /// </summary>
    /// <param name="familyId">ID семейства</param>
    IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId);
}
