/*
 * Writable composition of nested product instances that can select instances with a filter. Its
 * families can be queried by facade type, description, facade id or object id. It can be viewed as
 * read-only or as a family composition.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products;

public interface IProductInstanceComposition : IReadWriteRepositoryObject
{
    /// <summary>
    ///     Возвращает множество экземпляров доступных
    ///     за этим собирательным экземпляром.
    /// </summary>
    IEnumerable<IProductInstance> NestedInstances { get; }

    /// <summary>
    ///     Отдает перечисление включенных экземпляров продуктов по фильтру
    /// </summary>
    List<IProductInstance> SelectProductInstances(IProductInstancesFilter filter);

    IReadOnlyProductInstanceComposition AsReadOnly();

    /// <summary>
    /// Accepts any predefined facade, whether single- or multiple-family.
    /// </summary>
    bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade;

    bool ContainsFamilies(IFamilyDescription familyDescription);

    bool ContainsFamilies(FamilyFacadeId facadeId);

    bool ContainsFamily(DataProvider.RepositoryObjectId repositoryObjectId);

    /// <summary>
    /// Only for single-family facades, with the out facade possibly null on false;
    /// GetPredefinedFacades returns every facade of a type.
    /// </summary>
    bool TryGetPredefinedFacade<T>([MaybeNullWhen(false)] out T facade)
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    IEnumerable<T> GetPredefinedFacades<T>()
        where T : class, IPredefinedFamilyFacade;

    bool TryGetCustomFacade<T>([MaybeNullWhen(false)] out T facade)
        where T : class, ICustomFamilyFacade;

    IFamilyComposition AsFamilyComposition();
}
