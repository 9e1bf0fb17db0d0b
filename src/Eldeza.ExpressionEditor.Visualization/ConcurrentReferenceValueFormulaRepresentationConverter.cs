/*
 * Turns a reference-value formula into display pieces and back again. SplitToSubstrings cuts the
 * formula text around its "{n}" placeholders using DependencyFormatHelper. Each valid n is mapped
 * to the n-th entry of PropertyIdentifiers, and that entry is resolved to a property name against
 * the supplied family data. BuildFormula replays a list of pieces in order into a
 * ReferenceValueFormulaBuilder, where each piece writes its own reference and placeholder.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEditor.Visualization;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentReferenceValueFormulaRepresentationConverter :
	IConcurrentReferenceValueFormulaRepresentationConverter
{
	/// <summary>
	/// Shown in place of a placeholder whose number cannot be read or points past the end of
	/// PropertyIdentifiers.
	/// </summary>
	private static readonly string ParametersNotFoundString = $"<{Resources.Strings.ParameterNotFound}>";

	public IEnumerable<IReferenceValueFormulaSubstring> SplitToSubstrings(
		ReferenceValueFormula formula, IActualFamilyFacadesData actualFamilyFacadesData)
	{
		Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesData, nameof(actualFamilyFacadesData));
		Guard.ThrowIf.Argument.IsNull(formula, nameof(formula));
		foreach (string parameter in DependencyFormatHelper.SplitExpression(formula.Formula))
		{
			if (DependencyFormatHelper.IsDependencyPlaceholder(parameter))
			{
				// With two identifiers, "{1}" maps to the second one, while "{2}" or a braced
				// non-number such as "{x}" yields the not-found text.
				if (DependencyFormatHelper.TryGetDependencyIndex(parameter, out int index)
					&& index < formula.PropertyIdentifiers.Count)
				{
					yield return CreatePropertySubstring(formula.PropertyIdentifiers[index], actualFamilyFacadesData);
				}
				else
				{
					yield return new ReferenceValueFormulaTextSubstring(ParametersNotFoundString);
				}
			}
			else
			{
				yield return new ReferenceValueFormulaTextSubstring(parameter);
			}
		}
	}
	private static IReferenceValueFormulaSubstring CreatePropertySubstring(
		NestedFamilyFieldIdInHierarchy fieldId, IActualFamilyFacadesData actualFamilyFacadesData)
	{
		// When no name resolves, the error piece still carries the field id.
		if (!PropertyNameProvider.TryGetAtomicPropertyName(fieldId, actualFamilyFacadesData, out string propertyName))
		{
			return ReferenceValueFormulaPropertySubstring.CreateWithError(fieldId);
		}
		return ReferenceValueFormulaPropertySubstring.Create(propertyName, fieldId);
	}
	public ReferenceValueFormula BuildFormula(ConstantList<IReferenceValueFormulaSubstring> formulaSubstrings)
	{
		// Rejects a default-initialized list, so lazy pieces from SplitToSubstrings must be
		// gathered into a ConstantList first.
		Guard.ThrowIf.Argument.IsStructNotInitialized(formulaSubstrings.IsValid, nameof(formulaSubstrings));
		var builder = new ReferenceValueFormulaBuilder();
		foreach (var substring in formulaSubstrings)
		{
			substring.AddReferenceAndPlaceholder(builder);
		}
		return builder.Build();
	}
}
