/*
 * Read-only predefined family that exposes its description and converts to a typed read-only
 * wrapper.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IReadOnlyPredefinedFamily
    : IReadOnlyFamily
        , IReadOnlyRepositoryObject
{
    IPredefinedFamilyDescription PredefinedFamilyDescription { get; }

    ReadOnlyPredefinedFamily<TFacade> AsPredefined<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade;

    /// <summary>
    /// Accepts any reference type, not only predefined facades; on false the out facade may be
    /// null.
    /// </summary>
    bool TryCast<TFacade>([MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class;
}
