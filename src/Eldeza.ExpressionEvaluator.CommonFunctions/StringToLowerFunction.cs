/*
 * Exposes the ToLower formula function, which returns a lower-case copy of a non-null string.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class StringToLowerFunction : ICustomFunction<string, string>, IDocumentableFunction
{
    public string Name => "ToLower";

    public string Description => Resources.Strings.StringToLowerDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));
        // The parameterless ToLower follows the current culture, so results can differ between
        // locales.
        return value.ToLower();
    }
}
