namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <inheritdoc cref="IReferenceValueFormulaSubstring" />
internal sealed class ReferenceValueFormulaNewLineSubstring
    : NewLineExpressionSubstring<ReferenceValueFormulaBuilder>, IReferenceValueFormulaSubstring
{
}
