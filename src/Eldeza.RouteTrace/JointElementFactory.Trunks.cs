using Eldeza.Geometry;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

public static partial class JointElementFactory
{
    /// <summary>
    /// The branch's origin lies on the trunk's axis (the Z axis of the trunk's end).
    /// </summary>
    private static bool IsBranchOnTrunkAxis(TransformationMatrix trunkMatrix, TransformationMatrix branchMatrix)
    {
        var branchPosition = branchMatrix.Translation;
        return branchPosition.NearestPointAtLine(trunkMatrix.Translation, trunkMatrix.ZAxis).Equals(branchPosition, Meter.Epsilon);
    }
}
