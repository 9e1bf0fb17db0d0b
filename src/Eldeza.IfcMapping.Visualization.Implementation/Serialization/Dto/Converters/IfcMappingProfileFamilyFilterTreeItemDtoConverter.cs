/*
 * Converts family filter tree items to and from their DTO by passing each direction to the
 * matching overload on the shared IIfcMappingProfileDtoConverter. The base class handles the
 * context first: it calls TryConvertFromDto only after it has taken the family facades data and
 * the parent item out of an IfcMappingProfileDeserializationContext.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileFamilyFilterTreeItemDtoConverter : IfcMappingProfileTreeItemDtoConverterBase<
	IfcMappingProfileFamilyFilterTreeItem, IfcMappingProfileFamilyFilterTreeItemDto>
{
    public IfcMappingProfileFamilyFilterTreeItemDtoConverter(IIfcMappingProfileDtoConverter dtoConverter) : base(dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);
    }

    protected override IfcMappingProfileFamilyFilterTreeItemDto ConvertToDto(
	    IfcMappingProfileFamilyFilterTreeItem value)
    {
	    Guard.ThrowIf.Argument.IsNull(value);

		return DtoConverter.ToDto(value);
    }

    protected override bool TryConvertFromDto(
	    IfcMappingProfileFamilyFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData,
	    IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileFamilyFilterTreeItem value)
    {
	    // A context whose parent or facades data is null throws here instead of returning false.
	    // The base TryFromDto has already checked the dto for null.
	    Guard.ThrowIf.Argument.IsNull(parent);
	    Guard.ThrowIf.Argument.IsNull(familyFacadesData);
	    Guard.ThrowIf.Argument.IsNull(dto);

		return DtoConverter.TryFromDto(dto, familyFacadesData, parent, out value);
    }
}
