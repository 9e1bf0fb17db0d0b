/*
 * Measures the length along a list of 3D interpolation points for a given segment interpolation.
 * It hands both to CurveLengthCalculator.CalculateLength and returns the resulting Distance.
 */
using System.Collections.Generic;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class AxisLengthFunction : ICustomFunction<TraceSegmentInterpolation, IReadOnlyList<Position3D>, Distance>
    {
        #region ICustomFunction

        public string Name => "AxisLength";

        public string Description => Strings.AxisLenghtDescription;

        public Distance Evaluate(ExpressionEvaluationContext evaluationContext, TraceSegmentInterpolation traceSegmentInterpolation, IReadOnlyList<Position3D> interpolationPoints)
        {
            Guard.ThrowIf.Argument.IsNull(interpolationPoints, nameof(interpolationPoints));

            // The calculator takes the points first and the interpolation second, the reverse of
            // this method's parameter order. The list is passed as given, so an empty or one-point
            // list is handled by the calculator.
            return CurveLengthCalculator.CalculateLength(interpolationPoints, traceSegmentInterpolation);
        }

        #endregion
    }
}
