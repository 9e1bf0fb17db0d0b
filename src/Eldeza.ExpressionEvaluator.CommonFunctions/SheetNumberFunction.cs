/*
 * Exposes the SheetNumber formula function. A non-empty manual number wins; otherwise it returns
 * the number stored under autoNumberKey in autoNumbers, or an empty string when that key is
 * absent.
 */
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class SheetNumberFunction :
    ICustomFunction<IReadOnlyDictionary<InstanceId, string>, InstanceId, string, string>,
    IDocumentableFunction
{
    public string Name => "SheetNumber";

    public string Description => Resources.Strings.SheetNumberDescription;

    public string Evaluate(
        ExpressionEvaluationContext evaluationContext,
        IReadOnlyDictionary<InstanceId, string> autoNumbers,
        InstanceId autoNumberKey,
        string manualNumber)
    {
        ThrowIf.Argument.IsNull(autoNumbers, nameof(autoNumbers));
        ThrowIf.Argument.IsNull(manualNumber, nameof(manualNumber));

        // Only an empty string falls through; a manual number made only of whitespace is still
        // returned as it is.
        if (manualNumber.Length > 0)
            return manualNumber;

        return autoNumbers.TryGetValue(autoNumberKey, out string? autoNumber)
            ? autoNumber!
            : string.Empty;
    }
}
