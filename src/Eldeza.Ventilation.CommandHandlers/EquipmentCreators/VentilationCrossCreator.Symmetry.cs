using System.Diagnostics.CodeAnalysis;
using Eldeza.Geometry;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

/// <summary>
/// The cross's symmetry checks: its second branch is the first one's mirror image across the trunk axis.
/// </summary>
internal sealed partial class VentilationCrossCreator
{
    /// <summary>
    /// The second branch faces the first one's direction mirrored across the trunk axis.
    /// </summary>
    private static bool AreBranchDirectionsSymmetricalRelativeToTrunk(CrossConnections cross,
        [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        var trunkAxis = cross.BeginTrunk.Matrix.ZAxis;
        var firstBranchAxis = cross.FirstBranch.Matrix.ZAxis;
        var scale = 2 * firstBranchAxis.DotProduct(trunkAxis) / trunkAxis.DotProduct(trunkAxis);
        var mirrored = new Vector3(scale * trunkAxis.X - firstBranchAxis.X, scale * trunkAxis.Y - firstBranchAxis.Y,
            scale * trunkAxis.Z - firstBranchAxis.Z);

        if (cross.SecondBranch.Matrix.ZAxis.IsCodirectional(mirrored, 1e-5))
        {
            result = null;
            return true;
        }

        result = CrossNotSymmetrical;
        return false;
    }

    /// <summary>
    /// The second branch's point is the first one's mirrored across the trunk axis.
    /// </summary>
    private static bool AreBranchPositionsSymmetricalRelativeToTrunk(CrossConnections cross,
        [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        var trunk = cross.BeginTrunk.Matrix;
        var first = cross.FirstBranch.Matrix.Translation;
        var centre = first.NearestPointAtLine(trunk.Translation, trunk.ZAxis);
        var mirrored = new Position3D(2 * centre.X - first.X, 2 * centre.Y - first.Y, 2 * centre.Z - first.Z);

        if (cross.SecondBranch.Matrix.Translation.Equals(mirrored, Meter.Epsilon))
        {
            result = null;
            return true;
        }

        result = CrossNotSymmetrical;
        return false;
    }
}
