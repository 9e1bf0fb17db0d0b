/*
 * Geometry helpers for selecting joint elements. They compare connection points by position and
 * direction within tolerances, test geometric equality together with alignment, and build a local
 * coordinate basis for a joint element from its To direction and its plane normal.
 */
using System.Collections.Immutable;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using static Prisarix.Common.InternationalSystemOfUnits.Meter;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentJointElementSelector : IConcurrentJointElementSelector
{
    private static bool HaveSamePositionsAndDirections(in ConnectionPointParameters first,
        in ConnectionPointParameters second)
    {
        // Position uses the metre-based Epsilon while direction uses 1e-5, and codirectional means
        // opposite directions do not match.
        return first.Position.Equals(second.Position, Epsilon) &&
               first.Direction.IsCodirectional(second.Direction, epsilon: 1e-5);
    }

    private static bool HaveEqualAndAlignedGeometry(in ConnectionPointParameters first,
        in ConnectionPointParameters second)
    {
        return first.GeometryEquals(second) &&
               Geometry.ConnectionPointsHelper.HaveAlignedGeometry(first, second);
    }

    private static TransformationMatrix ComputeJointElementBasis(in Geometry.Axes.JointElement jointElement)
    {
        // A zero-length direction or normal throws instead of yielding a degenerate basis.
        var xAxis = jointElement.To.Direction.Normalize(ZeroVectorStrategy.Throw, epsilon: 1e-5);
        var zAxis = ComputeJointElementPlaneNormal(jointElement).Normalize(ZeroVectorStrategy.Throw, epsilon: 1e-5);
        // Both axes are unit length, so once they are perpendicular their cross product is a unit
        // y axis and the basis is orthonormal.
        Guard.ThrowIf.Precondition.Failed(xAxis.DotProduct(zAxis).IsZero(), "zAxis expected to be perpendicular to xAxis");
        var yAxis = xAxis.CrossProduct(zAxis);
        return new TransformationMatrix(Position3D.Zero, zAxis, yAxis, xAxis);
    }

    private static Vector3 GetVectorNotParallelTo(in Vector3 vector)
    {
        // Falls back to XAxis when the input lies along Z, e.g. (0,0,2) gives XAxis, and any other
        // input gets ZAxis.
        return vector.IsParallel(Vector3.ZAxis, epsilon: 1e-5) ? Vector3.XAxis : Vector3.ZAxis;
    }
}
