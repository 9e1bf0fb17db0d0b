/*
 * Describes a Color as localized text. After a null check, its channels and by-layer flag are
 * passed to the Strings.ColorDescription resource method.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class ColorToStringValueTypeConverter : ValueTypeConverter<Color, string>
{
    public override string Convert(ExpressionEvaluationContext context, Color from)
    {
        Guard.ThrowIf.Argument.IsNull( from, nameof( from ) );

        // The arguments go in the order alpha, blue, by-layer, green, red rather than red, green,
        // blue; reordering them would put values under the wrong labels. The flag is first made
        // text with BoolToStringConverter.
        string description =
            Strings.ColorDescription(
                from.Alpha,
                from.Blue,
                BoolToStringConverter.Convert( from.IsByLayer ),
                from.Green,
                from.Red );

        return description;
    }
}
