using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing;

/// <summary>
/// A piece of an indirect formula: text, a line break or a property of a related instance, which
/// adds itself to the formula being built.
/// </summary>
public interface IIndirectFormulaSubstring : IExpressionSubstring<IndirectFormulaReferenceBuilder>
{
}
