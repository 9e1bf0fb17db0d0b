/*
 * Returns expression trees whose bodies build formula text for a repeater, using interpolated
 * members of the axis, repeat-parameter, prototype and linear-volume facades. Nothing is evaluated
 * here, so those member accesses remain visible in each returned tree. Element i sits at
 * DistanceBetweenElements × SequenceNumber() + BeginOffset along the axis, and the usable length
 * is AxisLength − BeginOffset − EndOffset.
 */
using System;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.BasicData;

// ReSharper disable once CheckNamespace
namespace Eldeza.Repeater;

internal static class RepeaterPropertySetter
{
	public static Expression<Func<IAxis, IRepeatAlongAxisParameters, string>> PointInstancesCountExpression()
		=> (axis, repeatParams) => $"Round((AxisLength({axis.TraceSegmentInterpolation}, {axis.InterpolationPoints})), {repeatParams.DistanceBetweenElements}, {axis.BeginOffset}, {axis.EndOffset}, {repeatParams.MinimumLastSegmentLengthBetweenElements})";

	/// <summary>
	/// For example, axis length 10 with offsets 1 and 1 leaves 8 for IntervalsCount, with step
	/// DistanceBetweenElements.
	/// </summary>
	public static Expression<Func<IAxis, IRepeatAlongAxisParameters, string>> SegmentsCountExpression()
		=> (axis, repeatParams) => $"IntervalsCount(AxisLength({axis.TraceSegmentInterpolation}, {axis.InterpolationPoints})-{axis.BeginOffset}-{axis.EndOffset}, {repeatParams.DistanceBetweenElements})";
	
	/// <summary>
	/// True only for the element whose SequenceNumber() equals InstancesCount − 1.
	/// </summary>
	public static Expression<Func<IPrototype, string>> IsLastSegmentExpression()
		=> prototype => $"SequenceNumber() + 1 == {prototype.InstancesCount}";
			
	/// <summary>
	/// This is the remaining length capped at one step. With length 10, offsets 1 and 1, step 3 and
	/// sequence 2, the result is Minimum(10 − 1 − 1 − 6, 3) = 2, which gives a shorter last
	/// segment.
	/// </summary>
	public static Expression<Func<IAxis, IRepeatAlongAxisParameters, string>> SegmentLengthExpression()
		=> (axis, repeatParams) => $"Minimum(AxisLength({axis.TraceSegmentInterpolation}, {axis.InterpolationPoints}) - {axis.BeginOffset} - {axis.EndOffset} - {repeatParams.DistanceBetweenElements} * (SequenceNumber() * 1.0), {repeatParams.DistanceBetweenElements})";

	/// <summary>
	/// The position is clamped to AxisLength − EndOffset. With step 3, begin offset 1, sequence 3
	/// and an end limit of 9, Minimum(10, 9) places the point at 9.
	/// </summary>
	public static Expression<Func<IAxis, IRepeatAlongAxisParameters, string>> TransformationOfPointInstanceExpression()
		=> (axis, repeatParams) => $"PositionOnAxis({axis.TraceSegmentInterpolation}, {axis.InterpolationPoints}, Minimum({repeatParams.DistanceBetweenElements} * (SequenceNumber() * 1.0) + {axis.BeginOffset}, AxisLength({axis.TraceSegmentInterpolation}, {axis.InterpolationPoints})-{axis.EndOffset})) * {repeatParams.Transformation}";
			
	/// <summary>
	/// Unlike the point formula, this one has no clamp, and it multiplies by the inverse of the
	/// volume's own transformation.
	/// </summary>
	public static
		Expression<Func<IAxis, IRepeatAlongAxisParameters, ILinearVolume, string>>
		TransformationOfSegmentWithLinearVolumeExpression() =>
			(axis, repeatParams, volume) => $"PositionOnAxis({axis.TraceSegmentInterpolation}, {axis.InterpolationPoints}, {repeatParams.DistanceBetweenElements} * (SequenceNumber() * 1.0) + {axis.BeginOffset}) * {repeatParams.Transformation} * InverseTransformation({volume.Transformation})";
	
	/// <summary>
	/// This is the excess of the actual length over the target length, never negative. Length 5
	/// with target 3 gives 2, and length 3 with target 5 gives 0.
	/// </summary>
	public static Expression<Func<ILinearVolume, string>> CutOfSegmentWithLinearVolumeExpression()
		=> volume => $"Maximum(Meter(0), {volume.Length} - {volume.TargetLength})";

	public static Expression<Func<IAxis, IRepeatAlongAxisParameters, string>> TransformationOfSegmentWithoutLinearVolumeExpression()
		=> (axis, repeatParams) => $"PositionOnAxis({axis.TraceSegmentInterpolation}, {axis.InterpolationPoints}, {repeatParams.DistanceBetweenElements} * (SequenceNumber() * 1.0) + {axis.BeginOffset}) * {repeatParams.Transformation}";
	
	/// <summary>
	/// This is the step minus the segment length formula, floored at zero. Step 3 with a segment
	/// length of 2 gives a cut of 1, and full segments give 0.
	/// </summary>
	public static Expression<Func<IAxis, IRepeatAlongAxisParameters, string>> CutOfSegmentWithoutLinearVolumeExpression()
		=> (axis, repeatParams) => $"Maximum(Meter(0), {repeatParams.DistanceBetweenElements} - Minimum(AxisLength({axis.TraceSegmentInterpolation}, {axis.InterpolationPoints}) - {axis.BeginOffset} - {axis.EndOffset} - {repeatParams.DistanceBetweenElements} * (SequenceNumber() * 1.0), {repeatParams.DistanceBetweenElements}))";
}
