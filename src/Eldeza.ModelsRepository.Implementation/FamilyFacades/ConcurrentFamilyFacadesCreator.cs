/*
 * Creates a facade for a repository family. It looks up a facade creator by the family's facade
 * id, falls back to the user-defined facade's creator for custom families, and casts the created
 * instance to the requested type.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;


namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(
    typeof (Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyFacadesCreator : IConcurrentFamilyFacadesCreator
{
    public ConcurrentFamilyFacadesCreator(IConcurrentFamilyFacadeCreatorsProvider familyFacadeCreatorsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeCreatorsProvider, nameof(familyFacadeCreatorsProvider));

        // The creators dictionary is taken once from the provider and is only read afterwards.
        _predefinedFamiliesCreators = familyFacadeCreatorsProvider.FamilyFacadeCreators;
    }

    private readonly ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>>
        _predefinedFamiliesCreators;

    public bool TryCreateFamilyFacade<T>(IReadOnlyFamily family, [MaybeNullWhen(false)] out T facade) where T : class
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        // A user's custom family has a facade id of its own and no creator under it: the user-defined facade's creator
        // makes its facade, as the schema gives it the user-defined facade's type.
        facade = _predefinedFamiliesCreators.TryGetValue(family.FamilyDescription.FacadeId, out var creator)
                 || family.FamilyDescription is IReadOnlyCustomFamilyDescription
                 && _predefinedFamiliesCreators.TryGetValue(IUserDefinedCustomFamilyFacade.FacadeId, out creator)
            ? creator.CreateInstance(family) as T
            : null;
        // False covers three cases: no creator was found, the creator returned null, or the
        // created instance is not a T, because the as cast then yields null.
        return facade != null;
    }
}
