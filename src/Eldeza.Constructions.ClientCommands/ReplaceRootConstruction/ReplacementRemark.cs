/*
 * An immutable remark shown with a pair choice, carrying a level, a main text and optional extra
 * lines. Only code inside the assembly can create it.
 */
using System;
using System.Collections.Generic;
using Eldeza.Constructions.ClientCommands.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
    /// <summary>
    /// Замечание к выбору пары: уровень, текст и дополнительные строки.
    /// Создаётся только внутри сборки.
    /// </summary>
    public sealed class ReplacementRemark
    {
        internal ReplacementRemark(ReplacementRemarkLevel level, string text, IReadOnlyList<string> lines)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            Guard.ThrowIf.Argument.IsNull(lines, nameof(lines));

            Level = level;
            Text = text;
            Lines = lines;
        }

        /// <summary>
        /// Shorthand for a remark without extra lines: it chains to the full constructor with an
        /// empty array.
        /// </summary>
        internal ReplacementRemark(ReplacementRemarkLevel level, string text)
            : this(level, text, Array.Empty<string>())
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        }

        /// <summary>Уровень замечания.</summary>
        public ReplacementRemarkLevel Level { get; }

        /// <summary>Текст замечания.</summary>
        public string Text { get; }

        /// <summary>
        /// Extra lines under the text. The list passed in is kept by reference, and it is empty for
        /// remarks made with the short constructor.
        /// </summary>
        public IReadOnlyList<string> Lines { get; }
    }
}
