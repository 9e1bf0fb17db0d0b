using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Данные представления, принадлежащего изделию репозитория
/// </summary>
public interface IProductOwnedViewData : IViewData
{
    /// <summary>
    ///     ID изделия, которому принадлежит это представление
    /// </summary>
    ProductId ProductId { get; }
}
