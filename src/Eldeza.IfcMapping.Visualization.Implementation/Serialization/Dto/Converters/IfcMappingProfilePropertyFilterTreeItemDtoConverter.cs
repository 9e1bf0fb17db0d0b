/*
 * Converts property filter tree items to and from their DTO by handing both directions to the
 * shared IIfcMappingProfileDtoConverter. The base class first makes sure that a read happens under
 * an IfcMappingProfileDeserializationContext, then supplies its facades data and parent here.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfilePropertyFilterTreeItemDtoConverter : IfcMappingProfileTreeItemDtoConverterBase<
	IfcMappingProfilePropertyFilterTreeItem, IfcMappingProfilePropertyFilterTreeItemDto>
{
    public IfcMappingProfilePropertyFilterTreeItemDtoConverter(IIfcMappingProfileDtoConverter dtoConverter) : base(dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);
    }

    protected override IfcMappingProfilePropertyFilterTreeItemDto ConvertToDto(
	    IfcMappingProfilePropertyFilterTreeItem value)
    {
	    Guard.ThrowIf.Argument.IsNull(value);

		return DtoConverter.ToDto(value);
    }

    protected override bool TryConvertFromDto(
	    IfcMappingProfilePropertyFilterTreeItemDto dto, IActualFamilyFacadesData familyFacadesData,
	    IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfilePropertyFilterTreeItem value)
    {
	    Guard.ThrowIf.Argument.IsNull(parent);
	    Guard.ThrowIf.Argument.IsNull(familyFacadesData);
	    Guard.ThrowIf.Argument.IsNull(dto);

		// The shared converter's boolean and out value are returned unchanged, so when it returns
		// false this method returns false too and value may be null.
		return DtoConverter.TryFromDto(dto, familyFacadesData, parent, out value);
    }
}
