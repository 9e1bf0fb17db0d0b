/*
 * Read-only set of families with lookups by facade id, description or object id, and typed access
 * to predefined and custom facades.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products;

public interface IReadOnlyFamilyComposition : IReadOnlyRepositoryObject
{
    IEnumerable<IReadOnlyFamily> Families { get; }

    IEnumerable<IReadOnlyFamily> GetFamilies(FamilyFacadeId facadeId);

    /// <summary>
    /// The result is nullable, so callers must handle the case where no family has this facade id.
    /// </summary>
    IReadOnlyFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

    bool ContainsPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade;

    /// <summary>
    /// Present here but not on the writable IFamilyComposition, which cannot test custom families
    /// by type.
    /// </summary>
    bool ContainsCustomFamilies<T>()
        where T : class, ICustomFamilyFacade;

    bool ContainsFamilies(IFamilyDescription familyDescription);
    bool ContainsFamily(DataProvider.RepositoryObjectId repositoryObjectId);
    bool ContainsFamilies(FamilyFacadeId facadeId);

    /// <summary>
    /// Only for single-family facades; on false the out facade may be null, whereas
    /// GetPredefinedFacadeOrThrow returns it non-nullable.
    /// </summary>
    bool TryGetPredefinedFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    IEnumerable<TFacade> GetPredefinedFacades<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade;

    TFacade GetPredefinedFacadeOrThrow<TFacade>() where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, ICustomFamilyFacade;
}
