/*
 * Builds the caption text for a joint element selection rule. The series comes first. If any width
 * or height bound is set, an italic, comma-separated list of restrictions follows, with height
 * before width. Each range uses the from, to, or from-to resource string, depending on which of
 * its two bounds is set, and shows lengths in millimeters.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.Windows.Input;
using Prisarix.Common.Guard;
using Resources = Eldeza.JointElementsSelectionProfile.Visualization.Resources;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    internal static class JointElementSelectionRuleCaptionFormatter
    {
        private static string HeightRestriction(string range) =>
            Resources.Strings.HeightRestrictionInRuleCaption(range);

        private static string WidthRestriction(string range) =>
            Resources.Strings.WidthRestrictionInRuleCaption(range);

        public static FormattedText Format(
            string series,
            OptionalLength minWidth,
            OptionalLength maxWidth,
            OptionalLength minHeight,
            OptionalLength maxHeight)
        {
            ThrowIf.Argument.IsNull(series, nameof(series));

            var restrictions = new List<string>();

            // Height is added before width, so when both are present the caption lists the height
            // restriction first.
            if (TryFormatRange(minHeight, maxHeight, out var height))
                restrictions.Add(HeightRestriction(height));

            if (TryFormatRange(minWidth, maxWidth, out var width))
                restrictions.Add(WidthRestriction(width));

            var builder = TextFormatter.CreateBuilder();
            // With neither range set, only the series is written, without the separator spacing
            // that would precede the italic part.
            if (restrictions.Count == 0)
                builder.AppendText(series, TextFormat.None);
            else
            {
                builder.AppendText(series + ":     ", TextFormat.None);
                builder.AppendItalic(string.Join(", ", restrictions));
            }

            return builder.Build();
        }
        
        private static bool TryFormatRange(
            OptionalLength from, 
            OptionalLength to, 
            [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out string? range)
        {
            // The tuple switch picks the resource string from which bounds are set. When neither
            // is set, the result is null, so the method returns false and the caller adds no
            // restriction.
            range = (from.ValueIsSet, to.ValueIsSet) switch
            {
                (true, true) => Resources.Strings.LengthRangeFromTo(FormatLength(from), FormatLength(to)),
                (true, false) => Resources.Strings.LengthRangeFrom(FormatLength(from)),
                (false, true) => Resources.Strings.LengthRangeTo(FormatLength(to)),
                _ => (string?)null
            };
            return range != null;
        }

        private static string FormatLength(OptionalLength length)
        {
            var millimeters = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMillimeter(length.Value.Meter);
            // The value keeps up to three decimals with trailing zeros dropped, so 12.5 mm gives
            // "12.5". A value that rounds to zero, such as -0.0001, uses the third section and
            // shows "0" rather than "-0".
            return millimeters.ToString("0.###;-0.###;0");
        }
    }
}
