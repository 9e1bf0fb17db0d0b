using System.Windows.Documents;

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// One piece of an edited expression: plain text, a line break or a token standing for a
/// condition or property.
/// </summary>
public interface IExpressionSubstring
{
    string Text { get; }

    /// <summary>
    /// Whether the piece refers to something unavailable; such a piece is shown in the error colour.
    /// </summary>
    bool HasError { get; }

    /// <summary>
    /// The editor inline that shows the piece.
    /// </summary>
    Inline GetInline();
}
