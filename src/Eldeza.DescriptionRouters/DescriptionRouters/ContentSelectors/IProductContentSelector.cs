namespace Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;

using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Выбирает описания, собираемые в одном изделии.
/// </summary>
public interface IProductContentSelector
{
    /// <summary>
    /// Описания <typeparamref name="TInstanceDescription"/> всех экземпляров изделия.
    /// </summary>
    IProductItemContentSelector<TInstanceDescription> SelectInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;

    /// <summary>
    /// Описания <typeparamref name="TInstanceDescription"/> экземпляров верхнего уровня изделия.
    /// </summary>
    IProductItemContentSelector<TInstanceDescription> SelectTopInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;

    /// <summary>
    /// Описания <typeparamref name="TViewDescription"/> видов изделия.
    /// </summary>
    IProductItemContentSelector<TViewDescription> SelectViews<TViewDescription>()
        where TViewDescription : class, IViewDescription;
}
