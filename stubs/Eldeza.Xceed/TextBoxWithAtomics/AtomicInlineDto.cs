// Stands in for AtomicInlineDto of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Clipboard.Dto;

namespace Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    /// <summary>
    /// Clipboard form of an atomic inline; it names the inline type it restores.
    /// </summary>
    [Serializable]
    public abstract class AtomicInlineDto : CustomClipboardDto
    {
        protected AtomicInlineDto(Type inlineType)
        {
            InlineTypeFullName = inlineType.AssemblyQualifiedName!;
        }

        public string InlineTypeFullName { get; init; }
    }
}
