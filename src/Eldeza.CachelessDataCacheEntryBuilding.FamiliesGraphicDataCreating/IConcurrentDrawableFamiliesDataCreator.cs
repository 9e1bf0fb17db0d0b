namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;

using ModelsRepository.BasicData;
using ModelsRepository.Connection;
using ModelsRepository.DataCache;

/// <summary>
/// Предоставляет возможность сформировать данные кэша записи объекта графики семейства изделия
/// </summary>
/// <remarks>
/// Предназначен только для внутреннего пользования
/// </remarks>
/// <seealso cref="IDataCacheEntry{TCacheData}"/>
public interface IConcurrentDrawableFamiliesDataCreator
{
    /// <summary>
    /// Возвращает созданный объект кэша записи
    /// </summary>
    /// <param name="family">
    /// Семейство, для которого создаётся кэш
    /// </param>
    /// <param name="readConnection">
    /// Соединение к базе данных для чтения данных
    /// </param>
    IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection);
}
