/*
 * A mask dependency for export mappings, identified by an IfcMappingExportMaskDependency key and
 * captioned as <Family.Property> from an export editor context. Two such dependencies match by key
 * alone, whatever their captions.
 */
using System.ComponentModel;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	[Localizable(false)]
	internal sealed class IfcExportMaskDependency : IfcMaskDependency
	{
		public IfcExportMaskDependency(IfcMappingExportMaskDependency key, string caption, TypeDefinitionId parameterTypeId)
			: base(caption, parameterTypeId)
		{
			Guard.ThrowIf.Argument.IsNull(key, nameof(key));
			Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));
			Guard.ThrowIf.Argument.IsNull(parameterTypeId, nameof(parameterTypeId));

			Key = key;
		}

		public IfcMappingExportMaskDependency Key { get; }

		public static IfcExportMaskDependency Create(IfcExportMaskEditorContext context)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));

			// The caption and the parameter type come from the context, not from the key.
			return new IfcExportMaskDependency(context.MainDependency, GetCaption(context), context.SourceTypeDefinitionId);
		}

		public static string GetCaption(IfcExportMaskEditorContext context)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));

			// For example, family Wall and property Height give the caption <Wall.Height>.
			return $"<{context.FamilyName}.{context.PropertyName}>";
		}

		public override bool HasSameKey(IfcMaskDependency other)
		{
			Guard.ThrowIf.Argument.IsNull(other, nameof(other));

			// Only another export dependency can match; any other subclass returns false.
			return other is IfcExportMaskDependency dependency && Key.Equals(dependency.Key);
		}
	}
}
