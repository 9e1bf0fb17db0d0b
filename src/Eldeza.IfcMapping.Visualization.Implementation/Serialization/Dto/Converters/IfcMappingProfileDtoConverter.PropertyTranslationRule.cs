/*
 * Builds the clipboard form of a property translation rule. It copies the rule's ids, IFC property
 * name, category and type names, and each mask's text. Each mask's dependencies are converted by
 * the export or import dependency converter.
 */
using System.Linq;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// The clipboard form of a property translation rule: the fields <c>SetPropertyTranslationRuleValues</c>,
/// <c>FromExportMaskDto</c> and <c>FromImportMaskDto</c> restore on paste.
/// </summary>
internal sealed partial class IfcMappingProfileDtoConverter
{
	private IfcMappingProfilePropertyTranslationRuleTreeItemDto ToPropertyTranslationRuleDto(IfcMappingProfilePropertyTranslationRuleTreeItem value)
	{
		// Each mask is read once here and supplies both its text and its dependency list to the
		// form.
		var exportMask = value.IfcExportMask.Mask;
		var importMask = value.IfcImportMask.Mask;
		// The dependencies become new lists in the order the mask enumerates them, so a mask with
		// no dependencies gives an empty list rather than null.
		return new IfcMappingProfilePropertyTranslationRuleTreeItemDto
		{
			PropertyId = _propertyIdConverter.ToDto(value.PropertyId),
			IfcPropertyName = value.IfcPropertyNameOnPropertyPage.Value,
			EldezaTypeDefinitionId = _typeDefinitionIdConverter.ToDto(value.PropertyType.TypeDefinitionId),
			EldezaTypeName = value.PropertyType.EldezaTypeName,
			IfcTypeName = value.PropertyType.IfcType.Name,
			IfcPropertyCategory = value.IfcPropertyCategory.Value,
			IfcExportMask = exportMask.Mask,
			IfcImportMask = importMask.Mask,
			IfcExportMaskDependencies = exportMask.Dependencies.AsEnumerable().Select(_exportMaskDependencyConverter.ToDto).ToList(),
			IfcImportMaskDependencies = importMask.Dependencies.AsEnumerable().Select(_importMaskDependencyConverter.ToDto).ToList(),
		};
	}
}
