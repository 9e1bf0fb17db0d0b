// Stands in for AtomicInline of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    /// <summary>
    /// A piece of text that the text box with atomics treats as one character: it is shown in its
    /// own colour and weight and cannot be edited letter by letter.
    /// </summary>
    public abstract class AtomicInline : InlineUIContainer
    {
        private readonly TextBlock _textBlock;

        protected AtomicInline(string text, Brush foreground, FontWeight fontWeight)
        {
            _textBlock = new TextBlock { Text = text, Foreground = foreground, FontWeight = fontWeight };
            Child = _textBlock;
        }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string AtomicText
        {
            get => _textBlock.Text;
            set => _textBlock.Text = value;
        }

        protected void SetForeground(Brush foreground)
        {
            _textBlock.Foreground = foreground;
        }
    }
}
