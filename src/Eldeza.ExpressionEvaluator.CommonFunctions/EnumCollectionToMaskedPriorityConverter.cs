/*
 * Turns a selection into a sort key over the valid values. Each valid value, in range order,
 * becomes '0' if it is selected and '1' if not, and the characters are joined by spaces.
 */
using System.Text;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    internal static class EnumCollectionToMaskedPriorityConverter
    {
        private const char Separator = ' ';
        /// <summary>
        /// Selected values get the lower character, so a key that selects an earlier range value
        /// sorts before one that does not.
        /// </summary>
        private const char SelectedValuePriority = '0';
        private const char UnSelectedValuePriority = '1';
        internal static string ToSoringPriority<T>(
            ReadOnlyList<T> collection,
            ReadOnlyList<T> rangeValidValues)
        {
            ThrowIf.Argument.IsStructNotInitialized(rangeValidValues.IsValid, nameof(rangeValidValues));
            ThrowIf.Argument.IsStructNotInitialized(collection.IsValid, nameof(collection));
            // An empty range gives an empty key. This also avoids the capacity of -1 below, which
            // StringBuilder would reject.
            if (rangeValidValues.IsEmpty)
            {
                return string.Empty;
            }

            // Capacity is n mask characters plus n-1 separators. For example, 3 valid values with
            // the middle one selected give the 5 characters "1 0 1".
            StringBuilder builder = new StringBuilder(2 * rangeValidValues.Count - 1);
            foreach (T value in rangeValidValues)
            {
                if (builder.Length != 0)
                {
                    builder.Append(Separator);
                }

                // Selected values that are not in the range have no position and are ignored.
                char maskValue = collection.Contains(value)
                    ? SelectedValuePriority
                    : UnSelectedValuePriority;
                builder.Append(maskValue);
            }

            return builder.ToString();
        }
    }
}
