/*
 * Returns the FullPath text of a FilePath, after Guard rejects a null argument; the evaluation
 * context is never read.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class FilePathToStringValueTypeConverter : ValueTypeConverter<FilePath, string>
{
    public override string Convert(ExpressionEvaluationContext context, FilePath from)
    {
        Guard.ThrowIf.Argument.IsNull( from, nameof( from ) );

        return from.FullPath;
    }
}
