using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Подготовщик блока для ссылок на таблицы, когда страницы для ссылок не таблица не поддерживается.
/// </summary>
/// <typeparam name="TSource">Исходная таблица.</typeparam>
internal sealed class NotSupportedTableBlockPreparer<TSource> : ITableBlockPreparer<TSource>
{
    public static readonly NotSupportedTableBlockPreparer<TSource> Instance = new();

    /// <summary>
    /// One shared block with no pages, returned for every request.
    /// </summary>
    private readonly TableBlock _notSupportedBlock = new(PlacedTableBlock.NotSupported, ConstantList<PlacedTablePage>.Empty);

    private NotSupportedTableBlockPreparer()
    {
    }

    /// <summary>
    /// All arguments are ignored; the result is always the not-supported block.
    /// </summary>
    public TableBlock PrepareBlock(CadController cadController, FamilyId tableId, TSource source, TablePaging paging)
    {
        return _notSupportedBlock;
    }
}
