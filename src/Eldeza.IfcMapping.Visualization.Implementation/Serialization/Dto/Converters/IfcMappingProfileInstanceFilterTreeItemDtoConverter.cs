/*
 * Converts instance filter tree items to and from their DTO by forwarding to the overloads of the
 * shared IIfcMappingProfileDtoConverter that take this item type. Because the base class rejects
 * foreign deserialization contexts, this class only ever reads within an IFC mapping profile
 * deserialization.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileInstanceFilterTreeItemDtoConverter : IfcMappingProfileTreeItemDtoConverterBase<
	IfcMappingProfileInstanceFilterTreeItem, IfcMappingProfileInstanceFilterTreeItemDto>
{
    public IfcMappingProfileInstanceFilterTreeItemDtoConverter(IIfcMappingProfileDtoConverter dtoConverter) : base(dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);
    }

    protected override IfcMappingProfileInstanceFilterTreeItemDto ConvertToDto(
	    IfcMappingProfileInstanceFilterTreeItem value)
    {
	    // Writing needs no context. The item alone decides the DTO, and the base drops the
	    // ISerializationContext before it calls this method.
	    Guard.ThrowIf.Argument.IsNull(value);

		return DtoConverter.ToDto(value);
    }

    protected override bool TryConvertFromDto(
	    IfcMappingProfileInstanceFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData,
	    IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileInstanceFilterTreeItem value)
    {
	    Guard.ThrowIf.Argument.IsNull(parent);
	    Guard.ThrowIf.Argument.IsNull(familyFacadesData);
	    Guard.ThrowIf.Argument.IsNull(dto);

		return DtoConverter.TryFromDto(dto, familyFacadesData, parent, out value);
    }
}
