/*
 * Immutable bundle for an export mask editor: the mask, its main dependency, family and property
 * names, and source and result type ids.
 */
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization;

public sealed record IfcExportMaskEditorContext(
	IfcMappingPropertyExportMask Mask,
	IfcMappingExportMaskDependency MainDependency,
	string FamilyName,
	string PropertyName,
	TypeDefinitionId SourceTypeDefinitionId,
	TypeDefinitionId ResultTypeDefinitionId)
{
}
