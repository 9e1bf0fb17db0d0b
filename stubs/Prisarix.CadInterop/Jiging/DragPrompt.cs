// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the prompt shown while dragging.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// The message and the keywords the user may type instead of picking.
    /// </summary>
    public sealed class DragPrompt
    {
        public DragPrompt(string message, IReadOnlyList<string>? keywords = null)
        {
            Message = message ?? throw new ArgumentNullException(nameof(message));
            Keywords = keywords ?? Array.Empty<string>();
        }

        public string Message { get; }

        public IReadOnlyList<string> Keywords { get; }

        /// <summary>
        /// A prompt offering keywords the user picks by their key; <see cref="Keywords"/> holds their names.
        /// </summary>
        public DragPrompt(string message, IReadOnlyList<PromptKeyword> promptKeywords)
            : this(message, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(promptKeywords ?? throw new ArgumentNullException(nameof(promptKeywords)), keyword => keyword.Name)))
        {
            PromptKeywords = promptKeywords;
        }

        public IReadOnlyList<PromptKeyword> PromptKeywords { get; } = Array.Empty<PromptKeyword>();
    }
}
