/*
 * Maps a bool to the Yes or No text from the Strings resources through a fixed two-entry lookup,
 * so every bool value has an entry.
 */
using System.Collections.Generic;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    internal static class BoolToStringConverter
    {
        private static readonly IReadOnlyDictionary<bool, string> Values = new Dictionary<bool, string>
        {
            [true] = Strings.Yes,
            [false] = Strings.No,
        };

        internal static string Convert(bool value)
        {
            return Values[value];
        }
    }
}
