using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.GraphicRepresentation;

/// <summary>
///     Строитель записи данных для графического объекта.
/// </summary>
public interface ISpecificPredefinedDrawableFamilyDataBuilder
{
    /// <summary>
    ///     Тип, в котором определен объект графического описания
    /// </summary>
    Type FacadeType { get; }

    /// <summary>
    ///     Создает запись кеша для семейства объекта графического описания
    /// </summary>
    /// <param name="familyId">Id объекта графического описания</param>
    IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId);
}
