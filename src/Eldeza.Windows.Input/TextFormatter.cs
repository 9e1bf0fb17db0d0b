/*
 * Turns text and a TextFormat into WPF Run inlines, and collects formatted parts through a fluent
 * builder. GetInline handles None and Italic and throws ArgumentOutOfRangeException for any other
 * value. The builder keeps parts in call order, each Append method returns the builder for
 * chaining, and Build hands the parts to a FormattedText.
 */
using System.Windows;
using System.Windows.Documents;

namespace Eldeza.Windows.Input;

public static class TextFormatter
{
    public static FormattedTextBuilder CreateBuilder() => new();

    public static Run GetInline(string text, TextFormat format)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        return format switch
        {
            TextFormat.None     => new Run(text),
            TextFormat.Italic   => new Run(text) { FontStyle = FontStyles.Italic },
            _                   => throw new ArgumentOutOfRangeException(nameof(format), format, null),
        };
    }

    public sealed class FormattedTextBuilder
    {
        /// <summary>
        /// Accumulates parts in append order. Each Append method null-checks its argument before
        /// adding.
        /// </summary>
        private Prisarix.Collections.WriteProtected.Constant.List.ConstantList<FormattedTextPart>.Builder _builder;

        internal FormattedTextBuilder()
        {
            _builder = Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<FormattedTextPart>();
        }

        public FormattedTextBuilder AppendText(string text, TextFormat format = TextFormat.None)
        {
            Guard.ThrowIf.Argument.IsNull(text);
            _builder.Add(new FormattedTextPart(text, format));
            return this;
        }

        public FormattedTextBuilder AppendFormattedTextPart(FormattedTextPart textPart)
        {
            Guard.ThrowIf.Argument.IsNull(textPart);
            _builder.Add(textPart);
            return this;
        }

        /// <summary>
        /// Same as AppendText with TextFormat.Italic.
        /// </summary>
        public FormattedTextBuilder AppendItalic(string text)
        {
            Guard.ThrowIf.Argument.IsNull(text);
            _builder.Add(new FormattedTextPart(text, TextFormat.Italic));
            return this;
        }

        public FormattedText Build()
        {
            return new FormattedText(_builder.MoveToConstant());
        }
    }
}
