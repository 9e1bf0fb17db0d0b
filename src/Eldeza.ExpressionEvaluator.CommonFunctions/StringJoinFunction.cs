/*
 * Exposes the StringJoin formula function, which joins two non-null strings with a single space
 * between them.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class StringJoinFunction : ICustomFunction<string, string, string>, IDocumentableFunction
{
    public string Name => "StringJoin";

    public string Description => Resources.Strings.StringJoinDescription;

    public string Evaluate(
        ExpressionEvaluationContext evaluationContext,
        string firstString,
        string secondString)
    {
        ThrowIf.Argument.IsNull(firstString, nameof(firstString));
        ThrowIf.Argument.IsNull(secondString, nameof(secondString));

        // A first string that is empty or only whitespace is dropped, so joining "" and "B" gives
        // "B"; the second string is never checked this way.
        return string.IsNullOrWhiteSpace(firstString)
            ? secondString
            : firstString + " " + secondString;
    }
}
