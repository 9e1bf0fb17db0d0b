/*
 * Exposes the RevertZDirectionAroundX formula function, which null-checks a TransformationMatrix
 * and returns the result of that matrix's own RevertZDirectionAroundX method.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary> Функция разворота направления оси на 180 градусов вокруг оси X.</summary>
[CustomFunction]
public sealed class RevertZDirectionAroundXFunction :
    ICustomFunction<TransformationMatrix, TransformationMatrix>, IDocumentableFunction
{
    public string Name => "RevertZDirectionAroundX";

    /// <summary>
    /// The resource key reads Reverse while the formula name reads Revert, so a rename must update
    /// both.
    /// </summary>
    public string Description => Resources.Strings.ReverseZDirectionAroundXDescription;

    /// <inheritdoc />
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix value)
    {
        // A null matrix fails here with an argument error that names value, before any geometry
        // runs.
        ThrowIf.Argument.IsNull(value, nameof(value));
        return value.RevertZDirectionAroundX();
    }
}
