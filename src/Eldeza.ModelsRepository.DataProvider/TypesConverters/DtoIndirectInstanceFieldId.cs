/*
 * Converts an IndirectInstanceFieldId, which holds an optional product instance id and a chain of
 * family field ids, to a serializable DTO and back. The converter class forwards to the extension
 * methods; only the FromDto direction checks for null. A missing product id is stored as null and
 * restored as Optional None. The chain is stored as a list of DtoFamilyFieldIdentifier.
 */
using System.Collections.Generic;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoIndirectInstanceFieldId
{
    public DtoInstanceId?                 ProductInstanceId { get; init; }
    public List<DtoFamilyFieldIdentifier> LinkedFieldIds    { get; init; } = new ();
    public DtoIndirectInstanceFieldId() { }
}

public sealed class DtoIndirectInstanceFieldIdConverter : DtoConverter<IndirectInstanceFieldId, DtoIndirectInstanceFieldId>
{
    public override DtoIndirectInstanceFieldId ToDto(IndirectInstanceFieldId objInstance)
        => objInstance.ToDto();

    public override IndirectInstanceFieldId FromDto(DtoIndirectInstanceFieldId dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        return dtoObject.FromDto();
    }
}

internal static class DtoIndirectInstanceFieldIdExtensions
{
    public static DtoIndirectInstanceFieldId ToDto(this IndirectInstanceFieldId id)
        => new ()
        {
            ProductInstanceId = id.ProductInstanceId.HasValue
                                    ? id.ProductInstanceId.Value.AsUntyped().ToDto()
                                    : null,
            LinkedFieldIds    = id.FamilyFieldIdChain.IdentifiersHierarchy.ToList(nextId => new DtoFamilyFieldIdentifier(nextId)),
        };

    public static IndirectInstanceFieldId FromDto(this DtoIndirectInstanceFieldId dto)
    {
        ThrowIf.Argument.IsNull(dto);

        Optional<ProductInstanceId> productInstanceId;
        if (dto.ProductInstanceId != null)
        {
            var wrongInstanceId = dto.ProductInstanceId.FromDto();
            // The untyped InstanceId read from the DTO is wrapped as a ProductInstanceId.
            productInstanceId = new ProductInstanceId(wrongInstanceId);
        }
        else
        {
            productInstanceId = Optional<ProductInstanceId>.None;
        }

        // Links are rebuilt in list order with no default location, so each keeps the location
        // stored in its DTO; a DTO without a FieldId throws here.
        return new (productInstanceId, new NestedFamilyFieldIdInHierarchy(dto.LinkedFieldIds.ToConstantList(id => id.ToFamilyFieldIdentifier())));
    }
}
