/*
 * Multiple-family facade that keeps only the family id it was given and always reports the
 * localized unknown-option resource string as its name.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Implementation.Resources;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class UnknownPredefinedFamilyFacade : IMultipleFamilyFacade
{
    public UnknownPredefinedFamilyFacade(FamilyId familyId)
    {
        FamilyId = familyId;
    }

    public string Name => Strings.UnknownOption;

    public FamilyId FamilyId { get; }
}
