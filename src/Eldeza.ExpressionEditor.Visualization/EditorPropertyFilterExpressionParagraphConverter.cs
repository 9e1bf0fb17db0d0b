/*
 * Supplies the editor property-filter text and newline pieces that the shared paragraph converter
 * needs, so WPF paragraphs become editor property-filter substrings.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.ExpressionEditor.Visualization;

[InstancePerRequestAttribute(typeof(IApplicationLifetimeTag))]
internal sealed class EditorPropertyFilterExpressionParagraphConverter
    : ExpressionParagraphConverterBase<IEditorPropertyFilterExpressionSubstring>
{
    protected override IEditorPropertyFilterExpressionSubstring CreateNewLineSubstring()
    {
        // A new newline piece is made on each call.
        return new EditorNewLinePropertyFilterExpressionSubstring();
    }

    protected override IEditorPropertyFilterExpressionSubstring CreateTextSubstring(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        return new EditorTextPropertyFilterExpressionSubstring(text);
    }
}
