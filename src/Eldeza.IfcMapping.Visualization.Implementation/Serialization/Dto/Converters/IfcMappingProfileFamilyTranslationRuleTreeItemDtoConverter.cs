/*
 * Converts family translation rule tree items to and from their DTO by forwarding each direction
 * to the shared IIfcMappingProfileDtoConverter. Any conversion logic for this item type lives in
 * that converter's overloads. The base class supplies the facades data and the parent that this
 * class receives when it reads an item back.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter :
	IfcMappingProfileTreeItemDtoConverterBase<IfcMappingProfileFamilyTranslationRuleTreeItem,
		IfcMappingProfileFamilyTranslationRuleTreeItemDto>
{
    public IfcMappingProfileFamilyTranslationRuleTreeItemDtoConverter(IIfcMappingProfileDtoConverter dtoConverter) : base(dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);
    }

    protected override IfcMappingProfileFamilyTranslationRuleTreeItemDto ConvertToDto(
	    IfcMappingProfileFamilyTranslationRuleTreeItem value)
    {
	    Guard.ThrowIf.Argument.IsNull(value);

		return DtoConverter.ToDto(value);
    }

    protected override bool TryConvertFromDto(
	    IfcMappingProfileFamilyTranslationRuleTreeItemDto dto, IActualFamilyFacadesData familyFacadesData,
	    IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out IfcMappingProfileFamilyTranslationRuleTreeItem value)
    {
	    Guard.ThrowIf.Argument.IsNull(parent);
	    Guard.ThrowIf.Argument.IsNull(familyFacadesData);
	    Guard.ThrowIf.Argument.IsNull(dto);

		// The result flag and the out value come straight from the shared converter. A false
		// return, with its possibly null value, means that converter turned the DTO down.
		return DtoConverter.TryFromDto(dto, familyFacadesData, parent, out value);
    }
}
