/*
 * Base type for the dependencies a mask refers to. Each one holds a display caption, the type id
 * that types its expression parameter, and a key comparison defined by each subclass.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal abstract class IfcMaskDependency
	{
		protected IfcMaskDependency(string caption, TypeDefinitionId parameterTypeId)
		{
			Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));
			Guard.ThrowIf.Argument.IsNull(parameterTypeId, nameof(parameterTypeId));

			Caption = caption;
			ParameterTypeId = parameterTypeId;
		}

		public string Caption { get; }

		public TypeDefinitionId ParameterTypeId { get; }

		/// <summary>
		/// Used instead of equality when matching substrings and placeholders to the mask's
		/// dependencies.
		/// </summary>
		public abstract bool HasSameKey(IfcMaskDependency other);
	}
}
