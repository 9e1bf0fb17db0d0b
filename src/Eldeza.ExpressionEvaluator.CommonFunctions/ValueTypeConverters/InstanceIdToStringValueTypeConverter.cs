/*
 * Maps every InstanceId to the same localized Strings.ObjectReference text, so the identifier's
 * value never appears in the result.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class InstanceIdToStringValueTypeConverter : ValueTypeConverter<InstanceId, string>
{
    public override string Convert(ExpressionEvaluationContext context, InstanceId from) =>
        Strings.ObjectReference;
}
