/*
 * Gives a GraphicSymbolPath as text using only its Filename property rather than a full path,
 * after Guard rejects a null argument.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class GraphicSymbolPathToStringValueTypeConverter : ValueTypeConverter<GraphicSymbolPath, string>
{
    public override string Convert(ExpressionEvaluationContext context, GraphicSymbolPath from)
    {
        Guard.ThrowIf.Argument.IsNull( from, nameof( from ) );

        return from.Filename;
    }
}
