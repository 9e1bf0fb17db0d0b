using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные с фильтрацией по представлениям
/// </summary>
public interface IProductInstanceVisibilityData
{
    /// <summary> Id представлений, для которых экземпляр изделия не показывается </summary>
    ImmutableArray<ViewId> FilteredOnViews { get; }

    /// <summary> Скрыт ли экземпляр данного изделия </summary>
    bool IsFilteredOn(ViewId viewId);
}
