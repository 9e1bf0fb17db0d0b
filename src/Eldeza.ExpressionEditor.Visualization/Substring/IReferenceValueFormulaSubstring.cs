namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// A piece of a reference value formula, whose tokens refer to properties.
/// </summary>
public interface IReferenceValueFormulaSubstring : IExpressionSubstring<ReferenceValueFormulaBuilder>
{
}
