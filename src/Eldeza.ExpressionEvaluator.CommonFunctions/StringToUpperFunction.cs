/*
 * Exposes the ToUpper formula function, which returns an upper-case copy of a non-null string.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class StringToUpperFunction : ICustomFunction<string, string>, IDocumentableFunction
{
    public string Name => "ToUpper";

    public string Description => Resources.Strings.StringToUpperDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));
        // The parameterless ToUpper follows the current culture, so results can differ between
        // locales.
        return value.ToUpper();
    }
}
