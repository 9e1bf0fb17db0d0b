namespace Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;

using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Выбирает описания, собираемые по всему репозиторию.
/// </summary>
public interface IRepositoryContentSelector
{
    /// <summary>
    /// Описания <typeparamref name="TProductData"/> всех изделий репозитория.
    /// </summary>
    IProductContentSelector<TProductData> SelectProducts<TProductData>()
        where TProductData : class, IProductDescription;
}
