/*
 * Builds, for a documentation set, per-sheet lists of cache entries for the tables placed in sheet
 * stamps. ConfigureRouter takes the set's sheet views with stamps, turns each into its sheet id
 * plus the family ids of its stamp tables via ToTablesInStamps, and drops sheets with no tables.
 * CreateData then resolves each family id through the drawable family cache controller, keeps only
 * table-in-stamp entries, and omits sheets left without any.
 */
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Kонтроллер данных комплекта документации для создания объектов 
/// <see cref="DocumentationSetTablesInStampsData"/>.
/// </summary>
[ProductDataCacheController]
internal sealed class ConcurrentDocumentationSetTablesInStampsDataCacheController :
    IConcurrentProductCacheController<IReadOnlyCollection<SheetTablesInStamps>, DocumentationSetTablesInStampsData>
{
    /// <summary>
    /// Returns cache entries by family id, and an entry may hold data other than a table in a
    /// stamp, so CreateData type-tests every result.
    /// </summary>
    private readonly IConcurrentPredefinedDrawableFamilyDataCacheController _drawableFamilyDataCacheController;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="drawableFamilyDataCacheController">
    /// Контроллер данных кэша предопределенных графических обозначений.
    /// </param>
    public ConcurrentDocumentationSetTablesInStampsDataCacheController(
        IConcurrentPredefinedDrawableFamilyDataCacheController drawableFamilyDataCacheController)
    {
        _drawableFamilyDataCacheController = drawableFamilyDataCacheController
            .ThrowIfArgumentIsNull(nameof(drawableFamilyDataCacheController));
    }

    /// <summary>
    /// Создать данные продукта.
    /// </summary>
    /// <param name="sheets">Идентификаторы таблиц в штампах листа.</param>
    /// <returns>
    /// Созданные данные продукта.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="sheets"/> есть <see langword="null"/>.</para>
    /// </exception>
    public DocumentationSetTablesInStampsData CreateData(IReadOnlyCollection<SheetTablesInStamps> sheets)
    {
        Guard.ThrowIf.Argument.IsNull(sheets, nameof(sheets));
        
        // Starts at capacity 0 because the number of sheets that keep at least one entry is known
        // only after filtering.
        var result = ConstantList.CreateBuilder<SheetTableInStampEntries>(0);
        foreach (var sheet in sheets)
        {
            // Table count is an upper bound: entries that fail the type test below are not added.
            var entriesBuilder = ConstantList.CreateBuilder<IDataCacheEntry<ITableInStampData<ITableInStamp>>>(
                sheet.TableIds.Count);
            foreach (var tableId in sheet.TableIds)
            {
                // Filters by entry type; a sheet with three ids, one resolving to some other
                // family data, yields two entries.
                if (_drawableFamilyDataCacheController.GetOrAddDataCacheEntry(tableId) is
                    IDataCacheEntry<ITableInStampData<ITableInStamp>> drawableFamilyData)
                {
                    entriesBuilder.Add(drawableFamilyData);
                }
            }
            // The router filter only drops sheets with no ids, so a sheet whose ids all resolve to
            // other data is dropped here, keeping empty entry lists out of the result.
            if (entriesBuilder.Count > 0)
            {
                result.Add(new SheetTableInStampEntries(sheet.SheetId, entriesBuilder.MoveToConstant()));
            }
        }
    
        // An empty sheet collection yields data with an empty list.
        return new DocumentationSetTablesInStampsData(result.MoveToConstant());
    }

    /// <summary>
    /// Сконфигурировать <see cref="IProductDescriptionRouter{TData}"/> для получения данных продукта.
    /// </summary>
    /// <param name="router">
    /// <see cref="IRepositoryDescriptionRouterWithNoneData"/>, из которого нужно получить данные продукта.
    /// </param>
    /// <returns>
    /// <see cref="IProductDescriptionRouter{TData}"/>, возвращающий данные продукта.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Аргумент <paramref name="router"/> == null.
    /// </exception>
    public IProductDescriptionRouter<IReadOnlyCollection<SheetTablesInStamps>> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        // The final projection keeps only the selected sheet collection, which matches the
        // declared return type.
        return router.ThrowIfArgumentIsNull(nameof(router))
            .ForProducts<IDocumentationSetDescription>()
                .With(selector => selector
                    .SelectViews<ISheetWithStampsDescription>()
                    .SelectLightweight(ToTablesInStamps)
                    .WhereLightweight(sheet => sheet.TableIds.Count > 0))
            .SelectLightweight(data => data.Item1);
    }

    private static SheetTablesInStamps ToTablesInStamps(ISheetWithStampsDescription sheet)
    {
        // Keeps the stamp order of tables and any repeated family ids.
        var tableIds = ConstantList.CreateBuilder<FamilyId>(sheet.TablesInStamps.Count);
        foreach (var tableInStamp in sheet.TablesInStamps)
        {
            tableIds.Add(tableInStamp.FamilyId);
        }
        
        return new SheetTablesInStamps(sheet.Id, tableIds.MoveToConstant());
    }
}
