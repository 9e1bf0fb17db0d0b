/*
 * Writes converter output to a text-block-with-button editor, taking over the font style when the
 * output is a TextBlock and resetting it to normal when it is a string.
 */
using System.Windows;
using System.Windows.Controls;
using Prisarix.Common.Guard;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors
{
    internal static class PropertyGridTextBlockWithButtonEditorExtensions
    {
        public static void SetStyledText(this PropertyGridTextBlockWithButtonEditor editor, object text)
        {
            Guard.ThrowIf.Argument.IsNull<object>(text, "text");
            Guard.ThrowIf.Argument.IsNull<PropertyGridTextBlockWithButtonEditor>(editor, "editor");
            TextBlock? textBlock = text as TextBlock;
            if (textBlock != null)
            {
                // The style from the converter's TextBlock, such as italic, is copied so the
                // editor shows the same emphasis.
                editor.FontStyle = textBlock.FontStyle;
                editor.Text = textBlock.Text;
            }
            else
            {
                editor.FontStyle = FontStyles.Normal;
                // Output that is neither a TextBlock nor a string throws InvalidCastException
                // here.
                editor.Text = (string)text;
            }
        }
    }
}
