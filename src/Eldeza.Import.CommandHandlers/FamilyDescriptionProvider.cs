/*
 * Finds a family description by facade id with a linear scan of the read access's descriptions,
 * returning the first match or false when none matches.
 */
namespace Eldeza.Import.CommandHandlers;

using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

internal sealed class FamilyDescriptionProvider : IFamilyDescriptionProvider
{
    private readonly IRepositoryReadAccess _access;

    public FamilyDescriptionProvider(IRepositoryReadAccess access)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        _access = access;
    }

    public bool TryGetFamilyDescription(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);

        // Each description is cast to IFamilyFacadeIdProvider; one that does not implement it
        // throws InvalidCastException during the scan.
        familyDescription = _access.FamilyDescriptions.FirstOrDefault(d => ((IFamilyFacadeIdProvider)d).FacadeId.Equals(facadeId));
        return familyDescription is not null;
    }
}
