using System.Text.RegularExpressions;

namespace Eldeza.TableView.DataProvider
{
    /// <summary>Methods traversing mask placeholders and passing them to a given handler.</summary>
    public static partial class TableViewMaskTraverser
    {
        /// <summary>
        /// Matches a prefix letter, an optional dot (the editor writes "{p0}"), optional digits and
        /// any non-brace text up to a closing brace, or the literal "{n}"; the capture group makes Split keep placeholders in its
        /// output.
        /// </summary>
        private static readonly Regex PlaceholderRegex = new Regex("({[lncsp]\\.?\\d*[^\\{\\}]*[\\}]|{n})");

        /// <summary>Traverses a mask (<paramref name="mask" />) and sends placeholders to a given handler
        /// <paramref name="handler" />.</summary>
        /// <param name="mask">Mask to be traversed.</param>
        /// <param name="handler">Mask placeholders handler.</param>
        public static void Traverse(string mask, ITableViewMaskHandler handler)
        {
            Guard.ThrowIf.Argument.IsNull(handler, nameof(handler));
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

            foreach (var textPart in PlaceholderRegex.Split(mask))
            {
                // Length above 3 excludes "{n}", so it is passed on as plain text rather than
                // parsed as a placeholder.
                if (textPart.Length > 3 && textPart[0] == '{' && textPart[^1] == '}')
                {
                    if (!TryParsePlaceholder(textPart, out var placeholderPrefix, out var placeholderIndex) ||
                        !handler.TryHandlePlaceholder(placeholderPrefix, placeholderIndex))
                    {
                        // Handled the same way whether parsing failed or the handler rejected the
                        // placeholder.
                        handler.HandleUnresolvedPlaceholder();
                    }

                    continue;
                }

                // Split can yield empty strings between adjacent placeholders; they are passed to
                // HandleText too.
                handler.HandleText(textPart);
            }
        }
    }
}
