/*
 * Carries an import mask and its result type; SourcePropertyType stays the empty info unless set
 * at init.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization;

public sealed record IfcImportMaskEditorContext(IfcMappingPropertyImportMask Mask, ITypeDefinition ResultType)
{
	public IfcMappingEldezaPropertyTypeInfo SourcePropertyType { get; init; } = IfcMappingEldezaPropertyTypeInfo.Empty;
}
