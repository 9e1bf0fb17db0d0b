/*
 * Exposes the Perimeter formula function. It null-checks height and width, then passes the pipe
 * profile type and both lengths to PerimeterCalculator, which produces the resulting Length.
 */
using Eldeza.Geometry;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class PerimeterFunction :
    ICustomFunction<PipeProfileType, Length, Length, Length>, IDocumentableFunction
{
    public string Name => "Perimeter";

    public string Description => Resources.Strings.PerimeterDescription;

    public Length Evaluate(
        ExpressionEvaluationContext evaluationContext,
        PipeProfileType profileType,
        Length width,
        Length height)
    {
        // Height is checked before width, so when both are null the error names height.
        ThrowIf.Argument.IsNull(height,nameof(height));
        ThrowIf.Argument.IsNull(width, nameof(width));
        return PerimeterCalculator.CalculatePerimeter(profileType, width, height);
    }
}
