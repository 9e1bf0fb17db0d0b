using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Представляет данные семейства, графического объекта, которое описано с помощью интерфейса фасада.
/// </summary>
/// <typeparam name="TFamilyFacade">Фасад семейства</typeparam>
public interface IDrawableFamilyDataDefinedByFacade<out TFamilyFacade>
    : IDrawableFamilyData<TFamilyFacade>, IDrawableFamilyDataDefinedByFacade
    where TFamilyFacade : class, IDrawable
{
    /// <summary>
    ///     Кеш данных интерфейса фасада
    /// </summary>
    IDataCacheEntry<TFamilyFacade> FamilyCache { get; }
}
