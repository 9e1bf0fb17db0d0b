/*
 * A mask dependency for import mappings, keyed by an IfcMappingImportMaskDependency. The same key
 * also supplies the parameter type id and the property names used for the caption. Matching is by
 * key equality, and only against other import dependencies.
 */
using System.ComponentModel;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	[Localizable(false)]
	internal sealed class IfcImportMaskDependency : IfcMaskDependency
	{
		public IfcImportMaskDependency(IfcMappingImportMaskDependency key, string caption, TypeDefinitionId parameterTypeId)
			: base(caption, parameterTypeId)
		{
			Guard.ThrowIf.Argument.IsNull(key, nameof(key));
			Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));
			Guard.ThrowIf.Argument.IsNull(parameterTypeId, nameof(parameterTypeId));

			Key = key;
		}

		public IfcMappingImportMaskDependency Key { get; }

		public override bool HasSameKey(IfcMaskDependency other)
		{
			Guard.ThrowIf.Argument.IsNull(other, nameof(other));

			// Any other IfcMaskDependency subclass never matches, even if its key would compare
			// equal.
			return other is IfcImportMaskDependency dependency && Key.Equals(dependency.Key);
		}

		public static IfcImportMaskDependency Create(IfcMappingImportMaskDependency dependency)
		{
			Guard.ThrowIf.Argument.IsNull(dependency, nameof(dependency));

			return new IfcImportMaskDependency(dependency, GetCaption(dependency), dependency.IfcPropertyTypeId);
		}

		private static string GetCaption(IfcMappingImportMaskDependency dependency)
		{
			// Without a property set name, the caption is just <Property>; otherwise it is
			// <Set.Property>.
			return string.IsNullOrEmpty(dependency.IfcPropertySetName)
				? $"<{dependency.IfcPropertyName}>"
				: $"<{dependency.IfcPropertySetName}.{dependency.IfcPropertyName}>";
		}
	}
}
