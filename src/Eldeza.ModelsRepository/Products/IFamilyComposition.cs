/*
 * Writable repository object holding families. It can be queried by facade type, description,
 * facade id or object id. Lookups return one single-family facade, all predefined facades of a
 * type, or a custom facade.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products;

public interface IFamilyComposition : IReadWriteRepositoryObject
{
    IEnumerable<IFamily> Families { get; }
    bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade;

    bool ContainsFamilies(IFamilyDescription familyDescription);

    bool ContainsFamilies(FamilyFacadeId facadeId);

    bool ContainsFamily(DataProvider.RepositoryObjectId repositoryObjectId);

    /// <summary>
    /// Restricted to single-family facades because only one facade comes out; GetPredefinedFacades
    /// has no such restriction.
    /// </summary>
    bool TryGetPredefinedFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    IEnumerable<TFacade> GetPredefinedFacades<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade;

    bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, ICustomFamilyFacade;

    IReadOnlyFamilyComposition AsReadOnly();
}
