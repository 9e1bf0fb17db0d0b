// Stands in for IAtomicInlineDtoConverter of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard;

namespace Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    /// <summary>
    /// Turns the atomic inlines of one type into their clipboard form and back, for copy and paste.
    /// </summary>
    public interface IAtomicInlineDtoConverter
    {
        AtomicInlineDto ToAtomicInlineDto(AtomicInline inline, ISerializationContext context);

        bool TryFromAtomicInlineDto(AtomicInlineDto dto, ISerializationContext context, [MaybeNullWhen(false)] out AtomicInline value);
    }
}
