namespace Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;

using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Выбирает описания, собираемые внутри одного экземпляра изделия.
/// </summary>
public interface IProductInstanceContentSelector
{
    /// <summary>
    /// Описания <typeparamref name="TInstanceDescription"/> всех вложенных экземпляров.
    /// </summary>
    IProductItemContentSelector<TInstanceDescription> SelectInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;

    /// <summary>
    /// Описания <typeparamref name="TInstanceDescription"/> вложенных экземпляров верхнего уровня.
    /// </summary>
    IProductItemContentSelector<TInstanceDescription> SelectTopInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;
}
