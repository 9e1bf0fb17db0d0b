/*
 * Expression function "IntervalsCount" that counts intervals of a given length along a distance.
 * It rounds the ratio down only when the leftover length is below Length.MinValue.Meter, and
 * otherwise rounds up.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class IntervalsCountFunction : ICustomFunction<Distance, Length, int> {
	public string Name => "IntervalsCount";

	public string Description => Resources.Strings.IntervalsCountDescription;

	/// <summary>
	/// Returns interval div of totalDistance and intervalLength.
	/// </summary>
	public int Evaluate(ExpressionEvaluationContext evaluationContext, Distance totalDistance, Length intervalLength) {
		Guard.ThrowIf.Argument.IsNull(intervalLength);
		
		var doubleResult = totalDistance / (Distance) intervalLength;

		// The leftover is the fractional part times the interval. For example, 10 m over 3 m gives
		// 3.33 with 1 m left, and that 1 m decides between 3 and 4.
		return ((doubleResult - Math.Floor(doubleResult)) * intervalLength)
			.LessThan(Length.MinValue.Meter, Meter.Zero)
			? (int) Math.Floor(doubleResult)
			: (int) Math.Ceiling(doubleResult);
	}
}
