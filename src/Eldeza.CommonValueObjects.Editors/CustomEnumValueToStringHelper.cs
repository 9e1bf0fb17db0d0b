/*
 * Extension helpers for the display text of a custom enum value. One returns the localized
 * outdated format when flagged, and the other appends that text to a builder with a delimiter
 * between items.
 */
using System.Text;
using Eldeza.CommonValueObjects.Editors.Resources;

namespace Eldeza.CommonValueObjects.Editors
{
    internal static class CustomEnumValueToStringHelper
    {
        internal static string ToStringRepresentation(this CustomEnumValue value, bool isOutdated)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            return isOutdated ? Strings.ValueIsOutdated(value.Value) : value.Value;
        }

        internal static void AddStringRepresentation(this StringBuilder builder, CustomEnumValue value, string delimiter, bool isOutdated = false)
        {
            Guard.ThrowIf.Argument.IsNull(delimiter, nameof(delimiter));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(builder, nameof(builder));
            
            // The delimiter goes before every item except the first. Appending A, then B with ", "
            // gives "A, B", but any text already in the builder also counts as a first item.
            if (builder.Length != 0)
            {
                builder.Append(delimiter);
            }

            builder.Append(value.ToStringRepresentation(isOutdated));
        }
    }
}
