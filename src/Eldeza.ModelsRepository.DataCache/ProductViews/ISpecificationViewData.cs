namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Данные представления спецификации
/// </summary>
public interface ISpecificationViewData : IViewData
{
}
