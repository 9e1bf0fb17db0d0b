/*
 * Exposes the zero-argument SequenceNumber formula function, which reads GeneratedId from the
 * evaluation context.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class SequenceNumberFunction : ICustomFunction<uint>, IDocumentableFunction
{
    public string Name => "SequenceNumber";

    public string Description => Resources.Strings.SequenceNumberFunction;

    public uint Evaluate(ExpressionEvaluationContext evaluationContext)
    {
        ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
        // When GeneratedId is null the result is 0, the default value of uint.
        return evaluationContext.GeneratedId ?? default(uint);
    }
}
