/*
 * Turns a TransformationMatrix into text for expressions. A null matrix is rejected first, and the
 * layout of the text is left to TransformationMatrixFormatter.Format.
 */
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ValueObjectsFormat;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class TransformationMatrixToStringValueTypeConverter : ValueTypeConverter<TransformationMatrix, string>
    {
        public override string Convert(ExpressionEvaluationContext context, TransformationMatrix from)
        {
            Guard.ThrowIf.Argument.IsNull(from, nameof(from));

            return TransformationMatrixFormatter.Format(from);
        }
    }
}
