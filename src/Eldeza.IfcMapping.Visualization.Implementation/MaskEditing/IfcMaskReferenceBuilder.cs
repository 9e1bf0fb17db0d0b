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

		/// <summary>
		/// Appends the placeholder of the dependency: its index among the mask's dependencies in
		/// braces; a dependency the mask does not hold is written as its caption.
		/// </summary>
		public void AppendDependency(IfcMaskDependency dependency)
		{
			Guard.ThrowIf.Argument.IsNull(dependency, nameof(dependency));

			for (var index = 0; index < _dependencies.Count; ++index)
			{
				if (ReferenceEquals(_dependencies[index], dependency) || _dependencies[index].HasSameKey(dependency))
				{
					_expression.Append('{').Append(index).Append('}');
					return;
				}
			}

			_expression.Append(dependency.Caption);
		}

		public string BuildExpression()
		{
			return _expression.ToString();
		}

		private readonly ConstantList<IfcMaskDependency> _dependencies;
		private readonly StringBuilder _expression = new StringBuilder();
	}
}
