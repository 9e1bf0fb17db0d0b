/*
 * Exposes the ProjectOnXOY formula function, which reduces a non-null TransformationMatrix to a
 * Position2D.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ProjectOnXOYFunction :
    ICustomFunction<TransformationMatrix, Position2D>, IDocumentableFunction
{
    /// <inheritdoc />
    public string Name => "ProjectOnXOY";

    /// <inheritdoc />
    public string Description => Resources.Strings.ProjectOnXOYDescription;

    public Position2D Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TransformationMatrix matrix)
    {
        ThrowIf.Argument.IsNull(matrix, nameof(matrix));
        // Only the translation part is used: its X and Y become the 2D point, and its Z and the
        // rotation part are dropped.
        return new Position2D(matrix.Translation.X, matrix.Translation.Y);
    }
}
