using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.ModelsRepository.DataCache.Tables;

/// <summary>
///     Базовые данные графического объекта типа размещенных таблиц.
/// </summary>
public interface IPlacedTableData : IDrawableObjectData
{
    /// <summary> Матрица преобразований для размещения. </summary>
    TransformationMatrix Transformation { get; }

    /// <summary> Сведения о разбиении объекта таблицы. </summary>
    PlacedTablePagination Pagination { get; }

}
