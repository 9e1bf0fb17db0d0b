/*
 * Converts instance translation rule tree items to and from their DTO, with every conversion in
 * both directions passed to the shared IIfcMappingProfileDtoConverter. Reading also passes on the
 * facades data and the parent item that the base class takes from the profile deserialization
 * context.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter : IfcMappingProfileTreeItemDtoConverterBase<
	IfcMappingProfileInstanceTranslationRuleTreeItem, IfcMappingProfileInstanceTranslationRuleTreeItemDto>
{
    public IfcMappingProfileInstanceTranslationRuleTreeItemDtoConverter(IIfcMappingProfileDtoConverter dtoConverter) : base(dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);
    }

    protected override IfcMappingProfileInstanceTranslationRuleTreeItemDto ConvertToDto(
	    IfcMappingProfileInstanceTranslationRuleTreeItem value)
    {
	    Guard.ThrowIf.Argument.IsNull(value);

		return DtoConverter.ToDto(value);
    }

    protected override bool TryConvertFromDto(
	    IfcMappingProfileInstanceTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData,
	    IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileInstanceTranslationRuleTreeItem value)
    {
	    // The parent, the facades data and the dto are each checked before forwarding, so a null
	    // in any of them stops the read with an exception rather than a false result.
	    Guard.ThrowIf.Argument.IsNull(parent);
	    Guard.ThrowIf.Argument.IsNull(familyFacadesData);
	    Guard.ThrowIf.Argument.IsNull(dto);

		return DtoConverter.TryFromDto(dto, familyFacadesData, parent, out value);
    }
}
