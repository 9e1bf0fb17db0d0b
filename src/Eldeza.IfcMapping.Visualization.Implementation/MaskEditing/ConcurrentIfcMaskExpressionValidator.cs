/*
 * Checks a mask expression in stages and returns the first failure as an IfcMaskExpressionError.
 * An empty expression passes at once. Otherwise every dependency placeholder in the text must hold
 * an index inside the context's dependency list. Each dependency's ParameterTypeId must then be
 * found in the type definition schema. Finally, the expression is compiled against parameters
 * typed from those definitions and the requested result type.
 */
using System;
using System.Linq;

using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal sealed class ConcurrentIfcMaskExpressionValidator
	{
		public ConcurrentIfcMaskExpressionValidator(IConcurrentTypeDefinitionSchema typeDefinitionSchema, IConcurrentExpressionEvaluator expressionEvaluator)
		{
			Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
			Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));

			_typeDefinitionSchema = typeDefinitionSchema;
			_expressionEvaluator = expressionEvaluator;
		}

		public IfcMaskExpressionError Validate(IfcMaskEditorContext context, Type resultType)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));
			Guard.ThrowIf.Argument.IsNull(resultType, nameof(resultType));

			// An empty expression counts as valid without checking dependencies or compiling.
			if (context.Expression.Length == 0)
				return IfcMaskExpressionError.None;

			// A non-empty mask needs at least one dependency; with none, even text without any
			// placeholder is rejected as InvalidDependency.
			if (context.Dependencies.Count == 0 || HasInvalidReference(context.Expression, context.Dependencies.Count))
				return IfcMaskExpressionError.InvalidDependency;

			var parameterBuilder = new ExpressionParameters.Builder(context.Dependencies.Count);
			foreach (var dependency in context.Dependencies)
			{
				// Linear search of the schema for each dependency; a type id the schema does not
				// contain ends validation with InvalidDependency.
				var typeDefinition = _typeDefinitionSchema.TypeDefinitions.FirstOrDefault(type => type.TypeDefinitionId.Equals(dependency.ParameterTypeId));
				if (typeDefinition == null)
					return IfcMaskExpressionError.InvalidDependency;

				// Parameters carry only a type and no value, and are added in the same order as
				// Dependencies, the order that placeholder indexes refer to.
				parameterBuilder.Add(Functional.Optional<object>.None, typeDefinition.ValueType);
			}

			// A false result from TryCompile for these parameters and resultType yields
			// NotCompiled.
			if (!_expressionEvaluator.TryCompile(context.Expression, new ExpressionEvaluationContext(parameterBuilder.MoveToExpressionParameters(), default), resultType))
				return IfcMaskExpressionError.NotCompiled;

			return IfcMaskExpressionError.None;
		}

		/// <summary>
		/// Returns true at the first placeholder whose index cannot be read or lies outside 0 to
		/// dependencyCount - 1; with 2 dependencies, index 2 is invalid. Non-placeholder pieces are
		/// skipped.
		/// </summary>
		private static bool HasInvalidReference(string expression, int dependencyCount)
		{
			foreach (var substring in Eldeza.ExpressionEditor.Visualization.DependencyFormatHelper.SplitExpression(expression))
			{
				if (!Eldeza.ExpressionEditor.Visualization.DependencyFormatHelper.IsDependencyPlaceholder(substring))
					continue;

				if (!Eldeza.ExpressionEditor.Visualization.DependencyFormatHelper.TryGetDependencyIndex(substring, out var dependencyIndex)
					|| dependencyIndex < 0
					|| dependencyIndex >= dependencyCount
					)
				{
					return true;
				}
			}

			return false;
		}

		private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
		private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
	}
}
