namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// Splits an expression into the pieces the editor shows.
/// </summary>
public interface IExpressionToSubstringSplitter<in TExpression, out TExpressionSubstring>
    where TExpressionSubstring : IExpressionSubstring
{
    IEnumerable<TExpressionSubstring> ExpressionToSubstrings(TExpression expression);
}
