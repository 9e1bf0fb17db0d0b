using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Tables;

/// <summary>
///     Базовый интерфейс данных графического объекта представления таблицы.
/// </summary>
public interface
    ITableReferenceData : IDrawableFamilyData<ITableReference>, IPlacedTableData
{
    /// <summary> Id представления, на основании которого создается таблица. </summary>
    ViewId SourceViewId { get; }
}
