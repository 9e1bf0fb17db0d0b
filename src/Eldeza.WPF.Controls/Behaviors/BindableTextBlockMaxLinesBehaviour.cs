/*
 * Limits a TextBlock to a number of lines through an attached MaxLines property. Each time the
 * value changes on a TextBlock, its MaxHeight is set to the line height times MaxLines. The line
 * height is the TextBlock's own LineHeight, or, while that is NaN (unset), the font size times the
 * font family's line spacing, rounded up.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Prisarix.Common.Guard;

namespace Eldeza.WPF.Controls.Behaviors;

public sealed class BindableTextBlockMaxLinesBehaviour : Behavior<TextBlock>
{
    public static readonly DependencyProperty MaxLinesProperty =
        DependencyProperty.RegisterAttached("MaxLines", typeof(int), typeof(BindableTextBlockMaxLinesBehaviour), new PropertyMetadata(
            0,
            MaxLinesChanged
        ));

    public static void SetMaxLines(DependencyObject element, int value)
    {
         ThrowIf.Argument.IsNull(element, nameof(element));

        element.SetValue(MaxLinesProperty, value);
    }

    public static int GetMaxLines(DependencyObject element)
    {
        ThrowIf.Argument.IsNull(element, nameof(element));

        return (int)(element.GetValue(MaxLinesProperty) ?? 0);
    }

    private static void MaxLinesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is TextBlock textBlock)
        {
            // Only a change of MaxLines runs this, so a later change of font or LineHeight leaves
            // MaxHeight as it was; setting MaxLines to 0 gives MaxHeight 0.
            textBlock.MaxHeight = GetLineHeight(textBlock) * GetMaxLines(textBlock);
        }
    }

    private static double GetLineHeight(TextBlock textBlock)
    {
        var result = textBlock.LineHeight;

        if(double.IsNaN(result))
        {
            // Example: FontSize 12 and LineSpacing 1.2 give 14.4, which rounds up to 15, so
            // MaxLines 3 yields MaxHeight 45. A null FontFamily gives 0.
            result = Math.Ceiling(textBlock.FontSize * (textBlock.FontFamily?.LineSpacing ?? 0));
        }

        return result;
    }
}
