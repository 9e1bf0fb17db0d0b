/*
 * Registers "Area", which computes an Area from a pipe profile type plus a width and a height by
 * delegating to AreaCalculator.CalculateArea once both lengths pass null checks.
 */
using Eldeza.Geometry;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AreaFunction : ICustomFunction<PipeProfileType, Length, Length, Area>
{
    public string Name => "Area";
    public string Description => Strings.AreaDescription;

    public Area Evaluate(ExpressionEvaluationContext evaluationContext, PipeProfileType profileType, Length width,
        Length height)
    {
        // Height is checked before width, so when both are null the failure names height.
        Guard.ThrowIf.Argument.IsNull(height);
        Guard.ThrowIf.Argument.IsNull(width);

        return AreaCalculator.CalculateArea(profileType, width, height);
    }
}
