/*
 * Converts property translation rule tree items to and from their DTO by delegating each direction
 * to the shared IIfcMappingProfileDtoConverter. This class keeps no state of its own beyond what
 * the base class stores. A read gets its family facades data and parent from the profile
 * deserialization context, through the base class.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter :
	IfcMappingProfileTreeItemDtoConverterBase<IfcMappingProfilePropertyTranslationRuleTreeItem,
		IfcMappingProfilePropertyTranslationRuleTreeItemDto>
{
    public IfcMappingProfilePropertyTranslationRuleTreeItemDtoConverter(IIfcMappingProfileDtoConverter dtoConverter) : base(dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);
    }

    protected override IfcMappingProfilePropertyTranslationRuleTreeItemDto ConvertToDto(
	    IfcMappingProfilePropertyTranslationRuleTreeItem value)
    {
	    Guard.ThrowIf.Argument.IsNull(value);

		return DtoConverter.ToDto(value);
    }

    protected override bool TryConvertFromDto(
	    IfcMappingProfilePropertyTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData,
	    IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfilePropertyTranslationRuleTreeItem value)
    {
	    // These checks cover the values that the base takes from the context. A context with a
	    // null parent or null facades data therefore throws here.
	    Guard.ThrowIf.Argument.IsNull(parent);
	    Guard.ThrowIf.Argument.IsNull(familyFacadesData);
	    Guard.ThrowIf.Argument.IsNull(dto);

		return DtoConverter.TryFromDto(dto, familyFacadesData, parent, out value);
    }
}
