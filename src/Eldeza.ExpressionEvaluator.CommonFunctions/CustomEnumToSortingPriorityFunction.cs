/*
 * Registers "ToSortingPriority" for a single CustomEnumValue, returning the value's zero-based
 * position within the context's ordered range of valid values.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class CustomEnumToSortingPriorityFunction : ICustomFunction<CustomEnumValue, int>
{
    public string Name => "ToSortingPriority";
    public string Description => Strings.ToSortingPriorityDescription;

    public int Evaluate(ExpressionEvaluationContext evaluationContext, CustomEnumValue initialValue)
    {
        Guard.ThrowIf.Argument.IsNull(initialValue);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);

        RangeValues rangeValues = evaluationContext.GetCustomEnumRangeValidValuesByValue(initialValue)
            .ValueOrDefault(RangeValues.Empty);

        // The empty value sorts after all valid values: with three range values it gets 3, while
        // the valid ones get 0, 1 and 2.
        if (initialValue.Equals(CustomEnumValue.Empty))
        {
            return rangeValues.Values.Count;
        }

        int index = 0;
        // Linear search by Equals where the first match wins, so a value that appears twice in the
        // range keeps its earlier index.
        foreach (object customEnumValue in rangeValues.Values)
        {
            if (customEnumValue.Equals(initialValue))
            {
                return index;
            }

            index++;
        }

        // Reached for a non-empty value that is absent from the range, including when no range
        // exists and the empty default is used.
        throw CustomEnumHelper.NewValueOutOfRangeException(initialValue);
    }
}
