// Stands in for TextBoxWithAtomics of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Eldeza.Clipboard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    /// <summary>
    /// A rich text box holding plain text and atomic inlines; line breaks split it into paragraphs.
    /// </summary>
    public class TextBoxWithAtomics : RichTextBox
    {
        private IAtomicInlineDtoConverter[] _serializers = Array.Empty<IAtomicInlineDtoConverter>();
        private ISerializationContext? _serializationContext;

        public event EventHandler<AtomicInline>? AtomicInlineAdded;

        public event EventHandler<AtomicInline>? AtomicInlineMouseDoubleClicked;

        /// <summary>
        /// The text's paragraphs, in order.
        /// </summary>
        public ReadOnlyList<Paragraph> Paragraphs => Document.Blocks.OfType<Paragraph>().ToList().ToReadOnly();

        /// <summary>
        /// The converters copy and paste use for atomic inlines, and the context they are given (the
        /// stand-in keeps them; it copies and pastes plain text only).
        /// </summary>
        public void ResetSerializers(ReadOnlyList<IAtomicInlineDtoConverter> serializers, ISerializationContext? serializationContext)
        {
            var copy = new IAtomicInlineDtoConverter[serializers.Count];
            for (var i = 0; i < copy.Length; i++)
            {
                copy[i] = serializers[i];
            }

            _serializers = copy;
            _serializationContext = serializationContext;
        }

        /// <summary>
        /// Replaces the text by the given inlines, in one paragraph.
        /// </summary>
        public void Reset(ConstantList<Inline> inlines)
        {
            var paragraph = new Paragraph();
            foreach (var inline in inlines)
            {
                paragraph.Inlines.Add(inline);
            }

            Document.Blocks.Clear();
            Document.Blocks.Add(paragraph);
        }

        /// <summary>
        /// Inserts the inline at the caret.
        /// </summary>
        public void Insert(Inline inline)
        {
            var position = CaretPosition.GetInsertionPosition(LogicalDirection.Forward);
            var paragraph = position.Paragraph ?? Document.Blocks.OfType<Paragraph>().LastOrDefault();
            if (paragraph is null)
            {
                paragraph = new Paragraph();
                Document.Blocks.Add(paragraph);
            }

            var following = paragraph.Inlines.FirstOrDefault(i => i.ContentStart.CompareTo(position) >= 0);
            if (following is null)
            {
                paragraph.Inlines.Add(inline);
            }
            else
            {
                paragraph.Inlines.InsertBefore(following, inline);
            }

            CaretPosition = inline.ElementEnd;
            if (inline is AtomicInline atomicInline)
            {
                AtomicInlineAdded?.Invoke(this, atomicInline);
            }
        }

        /// <summary>
        /// Inserts plain text at the caret.
        /// </summary>
        public void Insert(string text)
        {
            Insert(new Run(text));
        }

        /// <summary>
        /// Removes the atomic inlines of type <typeparamref name="T"/> that the predicate picks.
        /// </summary>
        public void RemoveAtomicInlines<T>(Func<T, bool> predicate)
            where T : AtomicInline
        {
            foreach (var paragraph in Document.Blocks.OfType<Paragraph>())
            {
                foreach (var inline in paragraph.Inlines.OfType<T>().Where(predicate).ToList())
                {
                    paragraph.Inlines.Remove(inline);
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var atomicInline = Document.Blocks.OfType<Paragraph>()
                .SelectMany(p => p.Inlines.OfType<AtomicInline>())
                .FirstOrDefault(i => i.Child.IsMouseOver);
            if (atomicInline is not null)
            {
                AtomicInlineMouseDoubleClicked?.Invoke(this, atomicInline);
            }
        }
    }
}
