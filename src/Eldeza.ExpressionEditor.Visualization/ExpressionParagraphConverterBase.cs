/*
 * Converts between the editor's WPF paragraphs and a flat list of expression substrings. Going in,
 * paragraphs are joined with newline pieces, and each inline becomes a piece: line breaks become
 * newlines, plain runs become text, and atomic expression inlines contribute the substring they
 * wrap. Subclasses decide which concrete text and newline pieces are made. Going out, every
 * substring supplies its own inline.
 */
using System.Windows.Documents;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEditor.Visualization;

public abstract class ExpressionParagraphConverterBase<TSubstring> : IExpressionParagraphConverter<TSubstring>
where TSubstring : IExpressionSubstring
{
    public ConstantList<TSubstring> SplitParagraphsToExpressionSubstrings(
        ReadOnlyList<Paragraph> paragraphs, out bool anyInvalidSubstringIsMet)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(paragraphs.IsValid, nameof(paragraphs));
        // Set when an atomic inline holds a substring of another kind; the gathered list is still
        // returned.
        anyInvalidSubstringIsMet = false;
        var builder = ConstantList.CreateBuilder<TSubstring>();
        for (int i = 0; i < paragraphs.Count; i++)
        {
            // Newlines go only between paragraphs, so paragraphs "a" and "b" give text a, newline,
            // text b.
            if (i > 0)
            {
                builder.Add(CreateNewLineSubstring());
            }
            if (!TryAddInlinesFromParagraph(builder, paragraphs[i].Inlines))
            {
                anyInvalidSubstringIsMet = true;
            }
        }
        return builder.MoveToConstant();
    }
    public ConstantList<Inline> ExpressionToInlines(IEnumerable<IExpressionSubstring> expressionSubstrings)
    {
        Guard.ThrowIf.Argument.IsNull(expressionSubstrings, nameof(expressionSubstrings));
        var builder = ConstantList.CreateBuilder<Inline>();
        foreach (var substring in expressionSubstrings)
        {
            builder.Add(substring.GetInline());
        }
        return builder.MoveToConstant();
    }
    private bool TryAddInlinesFromParagraph(ConstantList<TSubstring>.Builder builder,
        IEnumerable<Inline> inlines)
    {
        foreach (var inline in inlines)
        {
            if (inline is LineBreak)
            {
                builder.Add(CreateNewLineSubstring());
                continue;
            }
            if (inline is ExpressionInlineBase expressionInline)
            {
                // Text and newline pieces are rebuilt through the subclass factories, so they come
                // out as TSubstring whatever type the inline held.
                if (!AddIfTextOrNewLine(builder, expressionInline.Substring))
                {
                    if (expressionInline.Substring is not TSubstring substring)
                    {
                        // Returning here stops the rest of this paragraph's inlines, but later
                        // paragraphs are still read.
                        return false;
                    }
                    if (!expressionInline.IsEmpty)
                    {
                        builder.Add(substring);
                    }
                }
                continue;
            }
            if (inline is Run run)
            {
                // Every run is added, even one with empty text, and other inline kinds are
                // ignored.
                builder.Add(CreateTextSubstring(run.Text));
            }
        }
        return true;
    }
    private bool AddIfTextOrNewLine(ConstantList<TSubstring>.Builder builder,
        IExpressionSubstring substring)
    {
        if (substring is TextExpressionSubstring textSubstring)
        {
            if (textSubstring.Text.Length > 0)
            {
                builder.Add(CreateTextSubstring(textSubstring.Text));
            }
            return true;
        }
        if (substring is NewLineExpressionSubstring)
        {
            builder.Add(CreateNewLineSubstring());
            return true;
        }
        return false;
    }

    protected abstract TSubstring CreateNewLineSubstring();
    protected abstract TSubstring CreateTextSubstring(string text);
}
