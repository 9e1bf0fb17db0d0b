using System.Windows.Documents;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Converts between the editor's paragraphs and an expression's pieces.
/// </summary>
public interface IExpressionParagraphConverter<TSubstring>
    where TSubstring : IExpressionSubstring
{
    /// <summary>
    /// The pieces of the paragraphs, a line break between two paragraphs; the flag tells whether
    /// a token of a foreign kind was met (and left out).
    /// </summary>
    ConstantList<TSubstring> SplitParagraphsToExpressionSubstrings(ReadOnlyList<Paragraph> paragraphs, out bool anyInvalidSubstringIsMet);

    ConstantList<Inline> ExpressionToInlines(IEnumerable<IExpressionSubstring> expressionSubstrings);
}
