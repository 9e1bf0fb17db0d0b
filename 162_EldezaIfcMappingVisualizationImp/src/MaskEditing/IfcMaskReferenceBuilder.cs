using System.Text;

using Eldeza.ExpressionEditor.Visualization.Substring;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	/// <summary>
	/// Collects the pieces' text into the mask expression string.
	/// </summary>
	internal sealed class IfcMaskReferenceBuilder : IExpressionBuilder
	{
		public IfcMaskReferenceBuilder(ConstantList<IfcMaskDependency> dependencies)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid, nameof(dependencies));

			_dependencies = dependencies;
		}

		/// <summary>
		/// Always false: the expression is built for editing, not for evaluation.
		/// </summary>
		public bool IsBuildingForEvaluation => false;

		public void Append(string substring)
		{
			Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));

			_expression.Append(substring);
		}

		public string BuildExpression()
		{
			return _expression.ToString();
		}

		private readonly ConstantList<IfcMaskDependency> _dependencies;
		private readonly StringBuilder _expression = new StringBuilder();
	}
}
