/*
 * Holds one exchange family description and its facade id, taken from the Guid of the exchange id.
 * Once Map is called, it also holds the matching repository family description.
 */
using System;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Graphic;
using Eldeza.Api.Model.Topology;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class FamilyDescriptionMap
{
    private IFamilyDescription? _familyDescription;

    public FamilyDescriptionMap(IExchangeFamilyDescription exchangeFamilyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeFamilyDescription);

        ExchangeFamilyDescription = exchangeFamilyDescription;

        Id = new FamilyFacadeId(exchangeFamilyDescription.Id.ToGuid());
    }

    public IExchangeFamilyDescription ExchangeFamilyDescription { get; }

    public bool IsMapped => _familyDescription is not null;

    public FamilyFacadeId Id { get; }

    /// <summary>
    /// Reading this before Map throws InvalidOperationException with a refusal message naming Id,
    /// so check IsMapped first.
    /// </summary>
    public IFamilyDescription FamilyDescription
    {
        get
        {
            if (_familyDescription is null)
                throw new InvalidOperationException(Api.CollaborationRepository.Resources.Refusals.FamilyDescriptionNotMapped(Id));

            return _familyDescription;
        }
    }

    /// <summary>
    /// Can be called again; the latest description replaces the earlier one, and IsMapped stays
    /// true.
    /// </summary>
    public void Map(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        _familyDescription = familyDescription;
    }
}
