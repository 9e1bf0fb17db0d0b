using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
///     Главные объекты, уникально идентифицируемые во всех базах
/// </summary>
public interface IProduct
    : IProductInstanceComposition
        , IReadWriteRepositoryRootObject
        , IDeprecatable
{
    /// <summary>
    /// The product's own families, separate from the families of its instances.
    /// </summary>
    IEnumerable<ProductFamily> Families { get; }

    /// <summary>
    ///     Идентификатор продукта
    /// </summary>
    ProductId Id { get; }

    /// <summary>
    ///     Идентификатор продукта необходим для тех случаев, когда
    ///     в различных хранилищах нужно идентифицировать один и тот же
    ///     продукт в различных экземплярах.
    /// </summary>
    ModelId ProductId { get; }

    /// <summary>
    ///     Коллекция видов продуктов (аспекты сложной сборки,
    ///     представление в документах, по операциям или другие)
    /// </summary>
    IEnumerable<IProductView> ModelViews { get; }
    /// <summary>
    /// Returns false and a null view when no view has this id.
    /// </summary>
    bool TryGetModelView(ViewId viewId, [MaybeNullWhen(false)] out IProductView view);
    bool TryGetModelView<TView>(DataProvider.ViewId viewId, [MaybeNullWhen(false)] out TView view)
        where TView : class, IProductView;

    /// <summary>
    ///     Создает экземпляр продукта в контексте
    /// </summary>
    IProductInstance NewProductInstance(IProduct product);

    #region ReadOnlyWrite-интерфейс

    TView NewView<TView>()
        where TView : class, IProductView;

    void AddView(IProductView view);

    void RemoveView(IProductView view);

    void ClearViews();

    /// <summary>
    ///     Удаляет заданный экземпляр продукта.
    /// </summary>
    bool RemoveProductInstance(IProductInstance productInstance);

    bool RemoveProductInstance(RepositoryObjectId productInstanceId);

    /// <summary>
    /// Returns false when the family cannot be added; use the returned family only on true.
    /// </summary>
    bool TryAddFamily(IFamilyDescription familyDescription, out ProductFamily family);

    /// <summary>
    /// Single-family facades use a Try add, since the family may already exist.
    /// </summary>
    bool TryAddPredefinedFamily<TFacade>(out ProductPredefinedFamily<TFacade> family)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Multiple-family facades are always added, so repeats are allowed.
    /// </summary>
    ProductPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;

    bool TryRemoveFamily(ProductFamily family);

    bool TryRemoveFamily(RepositoryObjectId familyId);

    /// <summary>
    /// True if any view of the product holds the family with this id.
    /// </summary>
    bool AnyViewContainsFamily(DataProvider.RepositoryObjectId repositoryObjectId);

    #endregion

    IReadOnlyProduct AsReadOnly();

    bool TryGetPredefinedFamily<T>(out ProductPredefinedFamily<T> family)
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    ProductFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

    IEnumerable<ProductFamily> GetFamilies(IFamilyDescription familyDescription);

    IEnumerable<ProductPredefinedFamily<T>> GetPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;

    /// <summary>
    /// Throws when the single family is missing.
    /// </summary>
    ProductPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>() where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    ///     Добавить семейство из любой композиции, определяя его по описанию
    /// </summary>
    bool TryAddClonedFamily(IFamily instance);

    /// <summary>
    /// Adds a copy of an instance that comes from another composition.
    /// </summary>
    void AddClonedProductInstance(IProductInstance instance);
}
