/*
 * Writable placement of a product inside a composition, with its own families and a Product that
 * can be reassigned. It also manages transient families of single-family predefined facades.
 * Getting one may attach it, and a not-attached form can be obtained without attaching. Removal
 * can either keep or clear the transient values. It also answers whether it is the prototype of
 * another instance.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products;

public interface IProductInstance
    : IProductInstanceComposition
        , IReadWriteRepositoryObject
{
    IEnumerable<ProductInstanceFamily> Families { get; }
    ProductInstanceId Id { get; }
    IProduct Product { get; set; }

    #region Транзиентные семейства

    /// <summary>
    ///     Возвращает транзиентное семейство. При отсутствии требуемого экземпляра он также создается
    /// </summary>
    ProductInstancePredefinedTransientFamily<TFacade> GetOrAttachTransientFamily<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Unlike GetOrAttachTransientFamily, the result is a not-attached family type, which exposes
    /// only an editable facade.
    /// </summary>
    ProductInstancePredefinedNotAttachedTransientFamily<TFacade> GetTransientFamilyEvenIfNotAttached<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    ///     Прикрепить транзиентный экземпляр.
    /// </summary>
    bool TryAttachTransientFamily(IFamily instance);

    /// <summary>
    ///     Удаляет транзиентный экземпляр.
    /// </summary>
    bool RemoveTransientFamily(IFamily instance);

    /// <summary>
    /// Removes by family type rather than by family instance or facade type parameter.
    /// </summary>
    bool RemoveTransientFamily(Type familyType);

    /// <summary>
    ///     Удаляет транзиентное семейство без очистки значений
    /// </summary>
    bool RemoveTransientFamily<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Unlike RemoveTransientFamily&lt;TFacade&gt;, this variant also clears the transient values
    /// and returns no result.
    /// </summary>
    void RemoveTransientFamilyAndClearTransientValues<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    void ClearTransientFamilies();

    #endregion

    IReadOnlyProductInstance AsReadOnly();

    IEnumerable<ProductInstanceFamily> GetFamilies(IFamilyDescription familyDescription);

    IEnumerable<ProductInstancePredefinedFamily<T>> GetPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;

    /// <summary>
    /// Only for single-family facades; facades allowing several families are read with
    /// GetPredefinedFamilies.
    /// </summary>
    bool TryGetPredefinedFamily<T>(out ProductInstancePredefinedFamily<T> family)
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    ProductInstancePredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    ProductInstanceFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

    /// <summary>
    ///     Является ли данный экземпляр прототипом для заданного экземпляра
    /// </summary>
    bool IsPrototypeFor(ProductInstanceId productInstanceId);
}
