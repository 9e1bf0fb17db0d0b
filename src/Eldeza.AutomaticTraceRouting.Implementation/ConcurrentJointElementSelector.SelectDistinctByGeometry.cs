using System.Collections.Generic;
using Eldeza.Geometry.Axes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed partial class ConcurrentJointElementSelector
{
    /// <summary>
    /// Keeps the first of each group of elements that coincide once each is brought into its own
    /// basis (its To side at the origin, looking along Z, its bend plane across X).
    /// </summary>
    public ConstantList<JointElement> SelectDistinctByGeometry(IReadOnlyList<JointElement> jointElements)
    {
        Guard.ThrowIf.Argument.IsNull(jointElements);

        var selected = ConstantList.CreateBuilder<JointElement>(0);
        var selectedInBasis = new List<JointElement>();
        foreach (var jointElement in jointElements)
        {
            var jointElementInBasis = TransformToOwnBasis(in jointElement);
            if (!selectedInBasis.Exists(other => CoincideInBasis(in other, in jointElementInBasis)))
            {
                selectedInBasis.Add(jointElementInBasis);
                selected.Add(jointElement);
            }
        }

        return selected.MoveToConstant();
    }

    ConstantList<JointElement> IConcurrentJointElementSelector.SelectDistinctByGeometry(IReadOnlyList<JointElement> jointElements)
        => SelectDistinctByGeometry(jointElements);

    private static JointElement TransformToOwnBasis(in JointElement jointElement)
    {
        var basis = ComputeJointElementBasis(in jointElement);
        var placedBasis = new TransformationMatrix(jointElement.To.Position, basis.XAxis, basis.YAxis, basis.ZAxis);
        return jointElement.Transform(placedBasis.Inverse());
    }

    private static bool CoincideInBasis(in JointElement first, in JointElement second) =>
        HaveSamePositionsAndDirections(first.From, second.From) && HaveSamePositionsAndDirections(first.To, second.To)
        && HaveEqualAndAlignedGeometry(first.From, second.From) && HaveEqualAndAlignedGeometry(first.To, second.To);

    /// <summary>
    /// The normal of the plane both directions lie in; for parallel directions, any normal to the To direction.
    /// </summary>
    private static Vector3 ComputeJointElementPlaneNormal(in JointElement jointElement)
    {
        var toDirection = jointElement.To.Direction;
        var fromDirection = jointElement.From.Direction;
        var otherDirection = fromDirection.IsParallel(toDirection, epsilon: 1e-5) ? GetVectorNotParallelTo(in toDirection) : fromDirection;
        return otherDirection.CrossProduct(toDirection);
    }
}
