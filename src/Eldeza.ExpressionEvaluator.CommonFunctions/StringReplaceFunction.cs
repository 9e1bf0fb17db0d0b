/*
 * Exposes the StringReplace formula function, which replaces every occurrence of oldValue in
 * originalString with newValue, using ordinal, case-sensitive matching.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class StringReplaceFunction :
    ICustomFunction<string, string, string, string>, IDocumentableFunction
{
    public string Name => "StringReplace";

    public string Description => Resources.Strings.StringReplaceDescription;

    public string Evaluate(
        ExpressionEvaluationContext evaluationContext,
        string originalString,
        string oldValue,
        string newValue)
    {
        ThrowIf.Argument.IsNull(newValue, nameof(newValue));
        ThrowIf.Argument.IsNull(oldValue, nameof(oldValue));
        ThrowIf.Argument.IsNull(originalString, nameof(originalString));

        // As string.Replace defines, an empty oldValue throws ArgumentException, while an empty
        // newValue simply deletes each match.
        return originalString.Replace(oldValue, newValue, StringComparison.Ordinal);
    }
}
