namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// Collects an expression's text from its pieces, each piece appending its text or placeholder.
/// </summary>
public interface IExpressionBuilder
{
    /// <summary>
    /// Whether the expression is built to be evaluated, in which case line breaks are left out.
    /// </summary>
    bool IsBuildingForEvaluation { get; }

    void Append(string substring);
}
