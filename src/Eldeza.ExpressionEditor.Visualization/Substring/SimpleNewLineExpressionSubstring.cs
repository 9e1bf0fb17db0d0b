namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
///     Represents a new line substring.
/// </summary>
public sealed class SimpleNewLineExpressionSubstring : NewLineExpressionSubstring
{
}
