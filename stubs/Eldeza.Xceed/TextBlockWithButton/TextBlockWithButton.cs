// Stands in for TextBlockWithButton of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows;
using System.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation
{
    /// <summary>
    /// A read-only text with a button beside it; the button runs the command given.
    /// </summary>
    public class TextBlockWithButton : InputBase
    {
        public static readonly DependencyProperty ButtonClickCommandProperty = DependencyProperty.Register(
            nameof(ButtonClickCommand), typeof(ICommand), typeof(TextBlockWithButton));

        public static readonly DependencyProperty ButtonClickCommandParameterProperty = DependencyProperty.Register(
            nameof(ButtonClickCommandParameter), typeof(object), typeof(TextBlockWithButton));

        public ICommand? ButtonClickCommand
        {
            get => (ICommand?)GetValue(ButtonClickCommandProperty);
            set => SetValue(ButtonClickCommandProperty, value);
        }

        /// <summary>
        /// The parameter the button hands its command.
        /// </summary>
        public object? ButtonClickCommandParameter
        {
            get => GetValue(ButtonClickCommandParameterProperty);
            set => SetValue(ButtonClickCommandParameterProperty, value);
        }

        protected override void OnTextChanged(string? text)
        {
            // The text is only shown: nothing parses it back.
        }
    }
}
