/*
 * Non-generic base for documentation register table data: placed-table data plus a cached entry
 * with the table content; the generic variant adds templates.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Tables;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public interface
    IDocumentationRegisterData : IPlacedTableData
{
    /// <summary> Контент таблицы </summary>
    IDataCacheEntry<DocumentationRegisterContent> Content { get; }
}
