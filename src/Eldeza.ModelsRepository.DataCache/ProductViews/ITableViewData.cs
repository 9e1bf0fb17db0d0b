using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Данные о представлении таблицы
/// </summary>
public interface ITableViewData : IViewData
{
    /// <summary>
    ///     Текущие установки таблицы
    /// </summary>
    ICurrentTableViewProfile TableViewProfile { get; }
}
