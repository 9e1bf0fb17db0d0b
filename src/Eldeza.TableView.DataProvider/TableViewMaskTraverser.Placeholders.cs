namespace Eldeza.TableView.DataProvider
{
    public static partial class TableViewMaskTraverser
    {
        /// <summary>
        /// Reads a placeholder such as "{p0}" or "{c.1}": the prefix letter and the index after it;
        /// false when no index follows the prefix.
        /// </summary>
        private static bool TryParsePlaceholder(string placeholder, out char prefix, out int index)
        {
            prefix = placeholder[1];
            var start = placeholder[2] == '.' ? 3 : 2;
            var end = start;
            while (end < placeholder.Length && char.IsAsciiDigit(placeholder[end]))
            {
                end++;
            }

            return int.TryParse(placeholder.AsSpan(start, end - start), out index);
        }
    }
}
