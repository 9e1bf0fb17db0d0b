/*
 * Works out the parameters of a straight volume segment between a begin and an end connection
 * point. The length is the distance from the end position to the plane through the begin position
 * whose normal is the begin matrix's negated Z axis. The volume's transformation is the begin
 * matrix rotated by π about Y. The end width and height are swapped when both points share a
 * profile and match only with their sides exchanged. No segment is produced when Length.TryCreate
 * rejects the distance.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <inheritdoc/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLinearVolumeParametersCalculator : IConcurrentLinearVolumeParametersCalculator
{
	/// <inheritdoc/>
	public bool TryCalculateSegmentParameters(
		in ConnectionPointParameters beginConnectionPoint,
		in ConnectionPointParameters endConnectionPoint,
		[MaybeNullWhen(false)] out LinearVolumeSegmentParameters parameters)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(beginConnectionPoint.IsInitialized, nameof(beginConnectionPoint));
		Guard.ThrowIf.Argument.IsStructNotInitialized(endConnectionPoint.IsInitialized, nameof(endConnectionPoint));

		// Only the translations and the begin Z axis are used for the length, so a sideways offset
		// between the points does not change it.
		if (!TryCalculateLength(beginConnectionPoint.Matrix, endConnectionPoint.Matrix, out var length))
		{
			parameters = null;
			return false;
		}

		// The swap decision feeds both the end dimensions and the flag stored in the result, so
		// the two always agree.
		var endSidesExchanged = EndConnectionSidesCanBeExchanged(in beginConnectionPoint, in endConnectionPoint);
		parameters = new LinearVolumeSegmentParameters(
			GetVolumeTransformation(beginConnectionPoint.Matrix),
			length,
			beginConnectionPoint.Profile,
			new ConnectionPointDimensions(beginConnectionPoint.Width, beginConnectionPoint.Height),
			endConnectionPoint.Profile,
			GetEndPointDimensions(in endConnectionPoint, endSidesExchanged),
			endSidesExchanged);
		return true;
	}

	private static bool TryCalculateLength(
		TransformationMatrix beginTransformationMatrix,
		TransformationMatrix endTransformationMatrix,
		[MaybeNullWhen(false)] out Length length)
	{
		var beginPosition = beginTransformationMatrix.Translation;
		var planeNormal = -beginTransformationMatrix.ZAxis;
		var endPosition = endTransformationMatrix.Translation;
		var distance = PlaneGeometryHelper.GetDistanceFromPointToPlane(beginPosition, planeNormal, endPosition);
		// The result depends on Length.TryCreate accepting the distance, and the out value is used
		// only when it returns true.
		return Length.TryCreate(distance, out length);
	}

	private static ConnectionPointDimensions GetEndPointDimensions(in ConnectionPointParameters endConnectionPoint, bool endSidesExchanged)
	{
		// For example, with a begin of 200×100 and an end of 100×200 in the same profile, the
		// sides are exchanged and the end is stored as 200×100.
		return endSidesExchanged
			? new ConnectionPointDimensions(endConnectionPoint.Height, endConnectionPoint.Width)
			: new ConnectionPointDimensions(endConnectionPoint.Width, endConnectionPoint.Height);
	}

	private static bool EndConnectionSidesCanBeExchanged(in ConnectionPointParameters beginConnectionPoint, in ConnectionPointParameters endConnectionPoint)
	{
		// An end that already matches unswapped, such as 200×100 against 200×100, is not
		// exchanged. Different profiles are never exchanged.
		return beginConnectionPoint.Profile == endConnectionPoint.Profile &&
			!beginConnectionPoint.SideEquals(endConnectionPoint) &&
			beginConnectionPoint.SwappedSideEquals(endConnectionPoint);
	}

	private static TransformationMatrix GetVolumeTransformation(TransformationMatrix pointTransformationMatrix)
	{
		//Нужно поднять матрицу Oy на 180 градусов, из-за оригинальных размещений точек привязки
		return pointTransformationMatrix * TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.YAxis, Angle.Pi);
	}
}
