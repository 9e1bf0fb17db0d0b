/*
 * Converts an indirect formula between its stored form and a sequence of display substrings. The
 * stored form is an expression with indexed dependency placeholders plus a dependency list.
 * SplitToSubstrings walks the split expression: each placeholder becomes a property substring for
 * the dependency at its index, and every other piece becomes plain text. BuildFormula goes the
 * other way by letting each substring add its own reference and placeholder to one shared builder.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.FormulaEditing.Resources;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIndirectFormulaRepresentationConverter : IConcurrentIndirectFormulaRepresentationConverter
{
	/// <summary>
	/// Read once when the type is initialized, so it keeps the resource culture in effect at that
	/// moment.
	/// </summary>
	private static readonly string ParametersNotFoundString = $"<{Strings.ParameterNotFound}>";

	/// <exception cref="ArgumentException"/>
	public IEnumerable<IIndirectFormulaSubstring> SplitToSubstrings(
		IndirectFormulaEvaluationDependencies formulaEvaluationDependencies,
		IActualFamilyFacadesData actualFamilyFacadesData)
	{
		// The method is an iterator, so these checks and all the work run only when the result is
		// first enumerated, not at the call.
		Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesData);
		Guard.ThrowIf.Argument.IsNull(formulaEvaluationDependencies);

		foreach (var splittedString in DependencyFormatHelper.SplitExpression(formulaEvaluationDependencies.Expression))
		{
			if (DependencyFormatHelper.IsDependencyPlaceholder(splittedString))
			{
				// A placeholder whose index cannot be read, or is past the end (index 3 with two
				// dependencies), becomes a visible not-found text marker instead of throwing.
				if (DependencyFormatHelper.TryGetDependencyIndex(splittedString, out var i)
				 && i < formulaEvaluationDependencies.Dependencies.Count)
					yield return CreatePropertySubstring(formulaEvaluationDependencies.Dependencies[i], actualFamilyFacadesData);
				else
					yield return new IndirectFormulaTextSubstring(ParametersNotFoundString);
			}
			else
				yield return new IndirectFormulaTextSubstring(splittedString);
		}
	}

	private static IIndirectFormulaSubstring CreatePropertySubstring(IndirectInstanceFieldId fieldId, IActualFamilyFacadesData actualFamilyFacadesData)
	{
		return
			PropertyNameProvider.TryGetAtomicPropertyName(fieldId, actualFamilyFacadesData, out var propertyName)
				? IndirectFormulaPropertySubstring.Create(propertyName, fieldId)
				: IndirectFormulaPropertySubstring.CreateWithError(fieldId);
	}

	/// <exception cref="ArgumentException"/>
	public IndirectFormulaEvaluationDependencies BuildFormula(ConstantList<IIndirectFormulaSubstring> formulaSubstrings)
	{
		// Rejects a default-constructed list before any substring is visited.
		Guard.ThrowIf.Argument.IsStructNotInitialized(formulaSubstrings.IsValid, nameof(formulaSubstrings));

		var builder = new IndirectFormulaReferenceBuilder();

		foreach (var substring in formulaSubstrings)
			substring.AddReferenceAndPlaceholder(builder);

		return builder.Build();
	}
}
