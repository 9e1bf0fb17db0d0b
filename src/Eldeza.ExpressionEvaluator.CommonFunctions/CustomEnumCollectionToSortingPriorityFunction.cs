/*
 * Registers "ToSortingPriority" for lists of CustomEnumValue. It turns a list into a string
 * priority key, built against the ordered range of valid values that the evaluation context holds
 * for those values.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class CustomEnumCollectionToSortingPriorityFunction
    : ICustomFunction<IReadOnlyList<CustomEnumValue>, string>
{
    public string Name => "ToSortingPriority";
    public string Description => Strings.CollectionToSortingPriorityDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<CustomEnumValue> collection)
    {
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);

        // When the context has no range for these values, RangeValues.Empty is used in its place.
        RangeValues rangeValues = evaluationContext.GetCustomEnumRangeValidValuesByValue(collection)
            .ValueOrDefault(RangeValues.Empty);

        // Range validation runs before the conversion, so the converter only receives input that
        // has already been checked.
        CustomEnumHelper.ThrowIfThereIsValueOutOfRange(collection.ToReadOnly(), rangeValues);

        // Range entries are cast from object to CustomEnumValue, so any entry of another type
        // makes Cast throw InvalidCastException; the range's order is what the converter ranks by.
        return EnumCollectionToMaskedPriorityConverter.ToSoringPriority(
            collection.ToReadOnly(),
            rangeValues.Values.Cast<CustomEnumValue>().ToList().ToReadOnly());
    }
}
