/*
 * Immutable pair of a mask expression and the dependencies its placeholders index into, so {0}
 * refers to Dependencies[0]. Neither part may be null or uninitialized.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal sealed class IfcMaskEditorContext
	{
		public IfcMaskEditorContext(string expression, ConstantList<IfcMaskDependency> dependencies)
		{
			Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
			Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid, nameof(dependencies));

			Expression = expression;
			Dependencies = dependencies;
		}

		public string Expression { get; }

		public ConstantList<IfcMaskDependency> Dependencies { get; }
	}
}
