/*
 * Attached properties that render a FormattedText into a TextBlock and give every case-insensitive
 * occurrence of a search string a yellow background. Setting either Selection or FormattedText on
 * a TextBlock rebuilds all of its inlines from the current values of both. The rebuild splits the
 * plain text at each match and walks that split alongside the formatted parts. It emits one inline
 * for each stretch where the two agree, so every inline keeps its part's format and its highlight
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Text.RegularExpressions;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Windows.Input;

using Text = System.Windows.Documents.Run;

public static class Highlighter
{
    /// <summary>
    /// Registered with only a change callback, so the default value is null, which the rebuild
    /// treats as an empty string.
    /// </summary>
    public static readonly DependencyProperty SelectionProperty =
        DependencyProperty.RegisterAttached(
            "Selection",
            typeof(string),
            typeof(Highlighter),
            new PropertyMetadata(SelectTextBlock));

    public static void SetSelection(DependencyObject obj, string value)
    {
        Guard.ThrowIf.Argument.IsNull(obj);
        // Null is rejected here; an empty string turns highlighting off.
        Guard.ThrowIf.Argument.IsNull(value);
        
        obj.SetValue(SelectionProperty, value);
    }
    
    public static string? GetSelection(DependencyObject obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);
        
        return (string)obj.GetValue(SelectionProperty);
    }
    
    private static void SelectTextBlock(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
    {
        if (obj is not TextBlock textBlock)
        {
            return;
        }

        SetTextBlockNewTextAndHighlightPart(textBlock);
    }

    public static readonly DependencyProperty FormattedTextProperty =
        DependencyProperty.RegisterAttached(
            "FormattedText",
            typeof(FormattedText),
            typeof(Highlighter),
            new PropertyMetadata(FormattedText.Empty, OnFormattedTextChanged));

    public static void SetFormattedText(DependencyObject obj, FormattedText value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(obj);
        
        obj.SetValue(FormattedTextProperty, value);
    }
    
    public static FormattedText GetFormattedText(DependencyObject obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        return (FormattedText)obj.GetValue(FormattedTextProperty);
    }

    private static void OnFormattedTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
    {
        if (obj is not TextBlock textBlock)
        {
            return;
        }

        SetTextBlockNewTextAndHighlightPart(textBlock);
    }

    private static void SetTextBlockNewTextAndHighlightPart(TextBlock textBlock)
    {
        FormattedText text = GetFormattedText(textBlock);
        string newText = text.Text;

        // Clearing first means an empty text leaves no inlines behind from the previous value.
        textBlock.Inlines.Clear();

        if (string.IsNullOrEmpty(newText))
        {
            return;
        }

        string selection = GetSelection(textBlock) ?? string.Empty;

        // Without a selection or a match, each formatted part becomes one inline as is; this test
        // ignores case, as the regex split does.
        if (string.IsNullOrEmpty(selection) || !newText.Contains(selection, StringComparison.OrdinalIgnoreCase))
        {
            textBlock.Inlines.AddRange(text.Parts.AsEnumerable().Select(t => t.GetInline()));
        }
        else
        {
            IReadOnlyList<string> textParts = SplitTextIntoParts(newText, selection);
            textBlock.Inlines.AddRange(GetHighlightedInlines(newText, textParts, selection, text.Parts));
        }
    }

    /// <summary>
    /// Merges two cuts of fullText: textParts (the matches and the text between them) and the
    /// format runs, each of which rejoins to fullText. Each step ends where the sooner of the two
    /// current pieces ends, and it advances every cursor whose piece is used up. Example: runs
    /// "Hello " and "world" with selection "o" split into "Hell","o"," w","o","rld" and yield
    /// "Hell","o"," ","w","o","rld"; both "o" inlines are highlighted, and " w" is cut at the run
    /// boundary.
    /// </summary>
    private static IEnumerable<Inline> GetHighlightedInlines(
        string fullText,
        IReadOnlyList<string> textParts,
        string partToBeHighlighted,
        ConstantList<FormattedTextPart> formattedTexts)
    {
        if (textParts.Count == 0 || formattedTexts.IsEmpty)
        {
            yield break;
        }

        int handledTextLength = 0;
        int handledFormattedTextLength = 0;
        int currentTextPartIndex = 0;
        int currentFormattedTextIndex = 0;

        for (int startIndex = 0; startIndex < fullText.Length;)
        {
            string currentTextPart = textParts[currentTextPartIndex];
            int nextTextLength = currentTextPart.Length + handledTextLength;

            string currentFormattedTextPart = formattedTexts[currentFormattedTextIndex].Text;
            int nextFormattedTextLength = currentFormattedTextPart.Length + handledFormattedTextLength;

            int nextIndex = Math.Min(nextTextLength, nextFormattedTextLength);

            // The actual substring of the full text that is covered by
            // both the current FormattedTextPart and the TextPart

            string partText = fullText.Substring(startIndex, nextIndex - startIndex);

            Text text = TextFormatter.GetInline(partText, formattedTexts[currentFormattedTextIndex].Format);

            // Because the split ignores case, only the captured matches equal the term here.
            if (string.Equals(currentTextPart, partToBeHighlighted, StringComparison.OrdinalIgnoreCase))
            {
                text.Background = Brushes.Yellow;
                text.Foreground = Brushes.Black;
            }

            yield return text;

            if (nextTextLength <= nextIndex)
            {
                handledTextLength += currentTextPart.Length;
                currentTextPartIndex++;
            }

            if (nextFormattedTextLength <= nextIndex)
            {
                handledFormattedTextLength += currentFormattedTextPart.Length;
                currentFormattedTextIndex++;
            }

            startIndex = nextIndex;
        }
    }

    private static IReadOnlyList<string> SplitTextIntoParts(string text, string term)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Array.Empty<string>();
        }

        // The capturing group keeps each match as its own element, so the pieces rejoin to the
        // text; a match at an edge yields an empty piece, e.g. "abc" on "a" gives "", "a", "bc".
        Regex regex = new("(" + Regex.Escape(term) + ")", RegexOptions.IgnoreCase);
        return regex.Split(text);
    }
}
