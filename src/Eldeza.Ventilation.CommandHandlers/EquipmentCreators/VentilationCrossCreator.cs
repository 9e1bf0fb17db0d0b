/*
 * Checks that four connection points form a symmetric cross, then adds or reuses the cross family
 * and binds its transformation, trunk length, branch length, branch angle and distance to
 * intersection to formula strings. Roles come from list position through CrossConnections: indexes
 * 0 and 1 are the trunk ends, 2 and 3 are the branches. The checks run in order and return the
 * first failure, and the product is edited only when all of them pass. Several formulas read the
 * family's own DistanceToIntersection value, which is itself bound to a formula in the same chain.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.CommandHandlers.Resources;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.StringFormatUtils;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class VentilationCrossCreator : IVentilationEquipmentCreator
{
    /// <summary>
    /// Failure outputs are created once and the same instances are returned by every call that
    /// fails for these reasons.
    /// </summary>
    private static readonly IFallibleCommandOutput<EmptyOutput>
        CrossNotSymmetrical = FallibleCommandOutput.Fail(Strings.TheCrossNotSymmetrical);

    private static readonly IFallibleCommandOutput<EmptyOutput>
        ConnectionPointsDoNotIntersect = FallibleCommandOutput.Fail(Strings.ConnectionPointsDoNotIntersect);

    private static readonly IFallibleCommandOutput<EmptyOutput> PositionsOfTheConnectionPointsAreTheSame =
        FallibleCommandOutput.Fail(Strings.PositionsOfTheConnectionPointsAreTheSame);

    public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Cross;

    public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections, EquipmentCreationParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));

        if (!CheckConnectionsConsistencyForCross(connections, out var result))
        {
            return result;
        }

        // CrossConnections is a ref struct, so it cannot be kept in a field. It is therefore
        // rebuilt here from the list that the checks already validated.
        var cross = new CrossConnections(connections);

        var crossFamily = product.GetOrAddFamily<ICrossVentilationEquipment>();

        // The family is passed as an input so the origin can be moved from the begin-trunk
        // position along its negated Z axis by the family's own DistanceToIntersection. The axes
        // are the trunk's negated Z axis, a vector lying in the trunk-branch plane, and the
        // plane's normal.
        crossFamily
            .EditableFacade()
            .SetFormulaValue(
                b => b.Transformation,
                cross.BeginTrunk.GraphicModel.AsPresence(),
                cross.FirstBranch.GraphicModel.AsPresence(),
                crossFamily.AsPresence(),
                (beginTrunk, firstBranch, crossFamily) =>
                    $"TransformationFromPositionAndAxes(" +
                    $"MovePointAlongLine(GetTranslation({beginTrunk.Transformation}), -GetZAxis({beginTrunk.Transformation}), {crossFamily.DistanceToIntersection}), " +
                    $"-GetZAxis({beginTrunk.Transformation}), " +
                    $"Normalize(CrossProduct(GetZAxis({beginTrunk.Transformation}), CrossProduct(GetZAxis({beginTrunk.Transformation}), GetZAxis({firstBranch.Transformation})))), " +
                    $"Normalize(CrossProduct(GetZAxis({beginTrunk.Transformation}), GetZAxis({firstBranch.Transformation}))))")
            .SetFormulaValue(
                b => b.TrunkLength,
                cross.BeginTrunk.GraphicModel.AsPresence(),
                cross.EndTrunk.GraphicModel.AsPresence(),
                (beginTrunk, endTrunk) =>
                    $"Distance(GetTranslation({beginTrunk.Transformation}), GetTranslation({endTrunk.Transformation}))")
            .SetFormulaValue(
                b => b.BranchLength,
                cross.FirstBranch.GraphicModel.AsPresence(),
                cross.BeginTrunk.GraphicModel.AsPresence(),
                crossFamily.AsPresence(),
                (firstBranch, beginTrunk, crossFamily) =>
                    $"Distance(MovePointAlongLine(GetTranslation({beginTrunk.Transformation}), -GetZAxis({beginTrunk.Transformation}), {crossFamily.DistanceToIntersection}), GetTranslation({firstBranch.Transformation}))")
            .SetFormulaValue(
                b => b.BranchAngle,
                cross.EndTrunk.GraphicModel.AsPresence(),
                cross.FirstBranch.GraphicModel.AsPresence(),
                (endTrunk, firstBranch) =>
                    $"PrincipalAngleWithTrimConversionStrategy(Angle(GetZAxis({endTrunk.Transformation}), GetZAxis({firstBranch.Transformation})))")
            .SetFormulaValue(
                b => b.DistanceToIntersection,
                cross.BeginTrunk.GraphicModel.AsPresence(),
                cross.FirstBranch.GraphicModel.AsPresence(),
                (beginTrunk, firstBranch) =>
                    $"Distance(GetTranslation({beginTrunk.Transformation}), IntersectionForTwoNotParallelRaysOnPlane(GetTranslation({firstBranch.Transformation}), -GetZAxis({firstBranch.Transformation}), GetTranslation({beginTrunk.Transformation}), -GetZAxis({beginTrunk.Transformation})))");

        return FallibleCommandOutput.Success();
    }

    /// <summary>
    /// The count check must come first because the CrossConnections constructor indexes 0 to 3. The
    /// intersection check runs before the length check, so BranchLengthInMeter calls the non-Try
    /// intersection helper only for rays already shown to meet at a single point.
    /// </summary>
    private static bool CheckConnectionsConsistencyForCross(ReadOnlyList<EquipmentConnection> connections, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        if (!connections.IsConnectionCountConsistency(expectedConnectionCount: 4, out result))
        {
            return false;
        }

        if (!connections.AllConnectionsWithDifferentPositions(out result))
        {
            return false;
        }

        var cross = new CrossConnections(connections);

        if (!cross.BeginTrunk.IsCoaxialAndReversedWith(cross.EndTrunk, out result))
        {
            return false;
        }

        if (!AreBranchDirectionsSymmetricalRelativeToTrunk(cross, out result))
        {
            return false;
        }

        if (!AreBranchPositionsSymmetricalRelativeToTrunk(cross, out result))
        {
            return false;
        }

        if (!IsIntersectionPointOfBranchesWithTrunkCorrect(cross, out result))
        {
            return false;
        }

        return CanCreateBranchAndTrunkLength(cross, out result);
    }

    /// <summary>
    /// Any length that Length.TryCreate rejects is reported as
    /// PositionsOfTheConnectionPointsAreTheSame, whether it is the trunk or the branch length.
    /// </summary>
    private static bool CanCreateBranchAndTrunkLength(CrossConnections cross, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        if (!Length.TryCreate(cross.BranchLengthInMeter(), out _)
            || !Length.TryCreate(cross.TrunkLengthInMeter(), out _))
        {
            result = PositionsOfTheConnectionPointsAreTheSame;
            return false;
        }

        result = null;
        return true;
    }

    /// <summary>
    /// The begin-trunk and first-branch rays must meet at a single point, and that point must lie
    /// between the two trunk positions. Example: begin (0,0,0) with Z (−1,0,0), end (4,0,0), and
    /// branch (2,3,0) with Z (0,1,0) meet at (2,0,0), which lies inside the trunk.
    /// </summary>
    private static bool IsIntersectionPointOfBranchesWithTrunkCorrect(CrossConnections cross, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        var trunkBeginMatrix = cross.BeginTrunk.Matrix;
        var trunkEndMatrix = cross.EndTrunk.Matrix;
        var branchMatrix = cross.FirstBranch.Matrix;

        Position3D intersectionPoint = default;

        if (!LineIntersectionHelper.TryGetSingleIntersectionPointForTwoRays(
                trunkBeginMatrix.Translation,
                -trunkBeginMatrix.ZAxis,
                branchMatrix.Translation,
                -branchMatrix.ZAxis,
                out intersectionPoint))
        {
            result = ConnectionPointsDoNotIntersect;
            return false;
        }

        if (!intersectionPoint.InInterval(trunkBeginMatrix.Translation, trunkEndMatrix.Translation))
        {
            result = ConnectionPointsDoNotIntersect;
            return false;
        }

        result = null;
        return true;
    }

    /// <summary>
    /// Names the four connections by their list position. Callers must order the list as begin
    /// trunk, end trunk, first branch, second branch.
    /// </summary>
    private readonly ref struct CrossConnections
    {
        internal CrossConnections(ReadOnlyList<EquipmentConnection> connections)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));

            BeginTrunk = connections[0];
            EndTrunk = connections[1];
            FirstBranch = connections[2];
            SecondBranch = connections[3];
        }

        internal EquipmentConnection BeginTrunk { get; }
        internal EquipmentConnection EndTrunk { get; }
        internal EquipmentConnection FirstBranch { get; }
        internal EquipmentConnection SecondBranch { get; }

        internal Meter TrunkLengthInMeter()
        {
            var beginTrunkMatrix = BeginTrunk.Matrix;
            var endTrunkMatrix = EndTrunk.Matrix;

            // Straight distance between the two trunk positions, in meters, matching the
            // TrunkLength formula.
            return beginTrunkMatrix.Translation.DistanceTo(endTrunkMatrix.Translation).Meter;
        }

        internal Meter BranchLengthInMeter()
        {
            var beginTrunkMatrix = BeginTrunk.Matrix;
            var firstBranchMatrix = FirstBranch.Matrix;

            // Uses the non-Try helper and relies on IsIntersectionPointOfBranchesWithTrunkCorrect
            // having already passed in the check sequence.
            var intersection = LineIntersectionHelper.GetSingleIntersectionPointForTwoRays(
                beginTrunkMatrix.Translation,
                -beginTrunkMatrix.ZAxis,
                firstBranchMatrix.Translation,
                -firstBranchMatrix.ZAxis);

            return firstBranchMatrix.Translation.DistanceTo(intersection).Meter;
        }
    }
}
