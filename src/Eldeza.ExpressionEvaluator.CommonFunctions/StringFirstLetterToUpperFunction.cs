/*
 * Exposes the FirstLetterToUpper formula function, which upper-cases only the first character of a
 * string and leaves an empty string unchanged.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class StringFirstLetterToUpperFunction : ICustomFunction<string, string>, IDocumentableFunction
{
    public string Name => "FirstLetterToUpper";

    public string Description => Resources.Strings.StringFirstLetterToUpperDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));
        if (value.Length == 0)
            return value;

        // The parameterless ToUpper follows the current culture; the rest of the string is
        // appended unchanged from index 1.
        return string.Concat(value[0].ToString().ToUpper().AsSpan(), value.AsSpan(1));
    }
}
