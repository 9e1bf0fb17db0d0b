/*
 * Bundles an export mask context with its source and result type definitions, either of which is
 * null when the schema has no matching entry.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
internal sealed record IfcExportMaskEditorDescriptor(IfcExportMaskEditorContext Context, ITypeDefinition? SourceType, ITypeDefinition? ResultType);
