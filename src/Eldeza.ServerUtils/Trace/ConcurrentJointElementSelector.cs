/*
 * Geometry helpers for choosing joint elements: comparing connection points and building a local
 * basis for a joint element.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.ServerUtils.Trace;

/// <inheritdoc/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentJointElementSelector : IConcurrentJointElementSelector
{
	private static bool HaveSamePositionsAndDirections(in ConnectionPointParameters first, in ConnectionPointParameters second)
	{
		// Positions must match within Meter.Epsilon, and the directions must point the same way,
		// not opposite.
		return first.Position.Equals(second.Position, Meter.Epsilon) &&
			   first.Direction.IsCodirectional(second.Direction);
	}

	private static bool HaveEqualAndAlignedGeometry(in ConnectionPointParameters first, in ConnectionPointParameters second)
	{
		// The geometry must be equal and also aligned; both checks are needed.
		return first.GeometryEquals(second) && first.HaveAlignedGeometry(second);
	}

	private static TransformationMatrix ComputeJointElementBasis(in JointElement jointElement)
	{
		// A vector shorter than the 1e-5 tolerance becomes the zero vector instead of failing to
		// normalize.
		var zAxis = jointElement.To.Direction.Normalize(ZeroVectorStrategy.ReturnZeroVector, 1e-5);
		var xAxis = ComputeJointElementPlaneNormal(in jointElement).Normalize(ZeroVectorStrategy.ReturnZeroVector, 1e-5);

		// The axes must be perpendicular within 1e-5 before the third axis is derived.
		Guard.ThrowIf.Precondition.Failed(zAxis.DotProduct(xAxis).IsZero(1e-5), "zAxis expected to be perpendicular to xAxis");

		// z × x gives a right-handed y. For example, z = (0,0,1) and x = (1,0,0) give y = (0,1,0).
		var yAxis = zAxis.CrossProduct(xAxis);
		// The origin is zero, so the basis holds only orientation and no translation.
		return new TransformationMatrix(Position3D.Zero, xAxis, yAxis, zAxis);
	}

	private static Vector3 GetVectorNotParallelTo(in Vector3 vector)
	{
		// A vector parallel to Z, such as (0,0,2), gets the X axis; any other vector gets the Z
		// axis. The result is never parallel to the input, so it can be crossed with it to get a
		// perpendicular.
		return vector.IsParallel(Vector3.ZAxis) ? Vector3.XAxis : Vector3.ZAxis;
	}
}
