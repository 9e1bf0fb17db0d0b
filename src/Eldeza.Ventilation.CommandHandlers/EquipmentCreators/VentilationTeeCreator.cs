/*
 * Adds a tee to a product from three connections, taken in order as trunk begin, trunk end and
 * branch. It first checks the geometry: three connections at distinct positions, a coaxial and
 * reversed trunk pair, and a branch ray that meets the trunk between its ends with nonzero
 * lengths. The tee's transformation, lengths, branch angle and distance to the intersection are
 * then written as formulas over the connections' graphic models. Each geometric quantity is
 * computed from the same ray intersection that the check tested.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.CommandHandlers.Resources;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common;
using Prisarix.Common.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationTeeCreator : IVentilationEquipmentCreator
{
  public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Tee;

  public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections,
    EquipmentCreationParameters parameters)
  {
    Guard.ThrowIf.Argument.IsNull(product);
    Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid);

    // The check returns any failure output unchanged, and in that case nothing is written to the
    // product.
    if (!CheckConnectionsConsistencyForTee(connections, out var errorResult))
    {
      return errorResult;
    }

    // Building this view is safe only here, after the check has confirmed that there are three
    // connections.
    var teeConnections = new TeeConnections(connections);

    // The origin of the transformation is the point where the rays from the trunk begin and the
    // branch meet, each cast along its negated Z axis. Its axes are the end trunk's Z axis and
    // normalized cross products of the trunk and branch Z axes. The trunk length is the distance
    // from the begin point to the end point. The branch length and the distance to the
    // intersection are measured from the branch point and from the trunk begin point to that same
    // meeting point. The branch angle is measured between the Z axes of the end trunk and the
    // branch.
    product.GetOrAddFamily<ITeeVentilationEquipment>()
      .EditableFacade()
      .SetFormulaValue(x => x.Transformation, teeConnections.BeginTrunk.GraphicModel.AsPresence(),
        teeConnections.EndTrunk.GraphicModel.AsPresence(), teeConnections.Branch.GraphicModel.AsPresence(),
        (beginTrunk, endTrunk, branch) =>
          "TransformationFromPositionAndAxes(" +
          $"IntersectionForTwoNotParallelRaysOnPlane(GetTranslation({beginTrunk.Transformation}), " +
          $"-GetZAxis({beginTrunk.Transformation}), " +
          $"GetTranslation({branch.Transformation}), " +
          $"-GetZAxis({branch.Transformation})), " +
          $"GetZAxis({endTrunk.Transformation}), " +
          $"Normalize(CrossProduct(GetZAxis({beginTrunk.Transformation}), " +
          $"Normalize(CrossProduct(GetZAxis({beginTrunk.Transformation}), " +
          $"GetZAxis({branch.Transformation}))))), " +
          $"Normalize(CrossProduct(GetZAxis({beginTrunk.Transformation}), " +
          $"GetZAxis({branch.Transformation}))))")
      .SetFormulaValue(x => x.TrunkLength, teeConnections.BeginTrunk.GraphicModel.AsPresence(),
        teeConnections.EndTrunk.GraphicModel.AsPresence(),
        (beginTrunk, endTrunk) =>
          $"Distance(GetTranslation({beginTrunk.Transformation}), GetTranslation({endTrunk.Transformation}))")
      .SetFormulaValue(x => x.BranchLength, teeConnections.BeginTrunk.GraphicModel.AsPresence(),
        teeConnections.Branch.GraphicModel.AsPresence(),
        (beginTrunk, branch) =>
          "Distance(" +
          $"GetTranslation({branch.Transformation}), " +
          $"IntersectionForTwoNotParallelRaysOnPlane(" +
          $"GetTranslation({beginTrunk.Transformation}), " +
          $"-GetZAxis({beginTrunk.Transformation}), " +
          $"GetTranslation({branch.Transformation}), " +
          $"-GetZAxis({branch.Transformation})))")
      .SetFormulaValue(x => x.BranchAngle, teeConnections.EndTrunk.GraphicModel.AsPresence(),
        teeConnections.Branch.GraphicModel.AsPresence(),
        (endTrunk, branch) =>
          $"PrincipalAngleWithTrimConversionStrategy(" +
          $"Angle(GetZAxis({endTrunk.Transformation}), GetZAxis({branch.Transformation})))")
      .SetFormulaValue(x => x.DistanceToIntersection, teeConnections.BeginTrunk.GraphicModel.AsPresence(),
        teeConnections.Branch.GraphicModel.AsPresence(),
        (beginTrunk, branch) =>
          "Distance(" +
          $"GetTranslation({beginTrunk.Transformation}), " +
          $"IntersectionForTwoNotParallelRaysOnPlane(" +
          $"GetTranslation({beginTrunk.Transformation}), " +
          $"-GetZAxis({beginTrunk.Transformation}), " +
          $"GetTranslation({branch.Transformation}), " +
          $"-GetZAxis({branch.Transformation})))");

    return FallibleCommandOutput.Success();
  }

  /// <summary>
  /// The checks run from cheapest to costliest and stop at the first failure. The count check must
  /// run first, because the indexed view below reads positions 0 to 2.
  /// </summary>
  private static bool CheckConnectionsConsistencyForTee(ReadOnlyList<EquipmentConnection> connections,
    [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
  {
    if (!connections.IsConnectionCountConsistency(3, out result))
    {
      return false;
    }

    if (!connections.AllConnectionsWithDifferentPositions(out result))
    {
      return false;
    }

    // This view exists only for the lifetime of this method, because it is a ref struct.
    var teeConnections = new TeeConnections(connections);

    if (!teeConnections.BeginTrunk.IsCoaxialAndReversedWith(teeConnections.EndTrunk, out result))
    {
      return false;
    }

    return CanCreateTrunkAndBranchLength(teeConnections, out result);
  }

  /// <summary>
  /// Mirrors the tee formulas numerically. For example, with the trunk begin at (0,0,0) facing
  /// (1,0,0), the trunk end at (2,0,0), and the branch at (1,1,0) facing (0,-1,0), the rays meet at
  /// (1,0,0). That point lies between the trunk ends, giving a trunk length of 2 and a branch
  /// length of 1.
  /// </summary>
  private static bool CanCreateTrunkAndBranchLength(TeeConnections teeConnections,
    [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
  {
    var beginTrunkMatrix = teeConnections.BeginTrunk.Matrix;
    var endTrunkMatrix = teeConnections.EndTrunk.Matrix;
    var branchMatrix = teeConnections.Branch.Matrix;
    
    if (!Geometry.LineIntersectionHelper.TryGetSingleIntersectionPointForTwoRays(
          beginTrunkMatrix.Translation,
          -beginTrunkMatrix.ZAxis,
          branchMatrix.Translation,
          -branchMatrix.ZAxis,
          out var trunkPointOnIntersection))
    {
      result = FallibleCommandOutput.Fail<EmptyOutput>(Strings.ConnectionPointsDoNotIntersect);
      return false;
    }

    // A meeting point beyond either trunk end is rejected with the same message used when the rays
    // do not meet at all.
    if (!trunkPointOnIntersection.InInterval(beginTrunkMatrix.Translation, endTrunkMatrix.Translation))
    {
      result = FallibleCommandOutput.Fail<EmptyOutput>(Strings.ConnectionPointsDoNotIntersect);
      return false;
    }

    Meter trunkLength = beginTrunkMatrix.Translation.DistanceTo(endTrunkMatrix.Translation).Meter;
    Meter branchLength = branchMatrix.Translation.DistanceTo(trunkPointOnIntersection).Meter;
    
    // A length that Length.TryCreate rejects, in either the trunk or the branch, is reported with
    // the branch-length message.
    if (!Length.TryCreate(trunkLength, out _) || !Length.TryCreate(branchLength, out _))
    {
      result = FallibleCommandOutput.Fail<EmptyOutput>(Strings.TheBranchLengthIsZero);
      return false;
    }

    // A null result on success is allowed by the MaybeNullWhen(true) annotation.
    result = default;
    return true;
  }

  /// <summary>
  /// Assigns fixed roles by position: index 0 is the trunk begin, 1 the trunk end and 2 the branch.
  /// Any other ordering of the connections builds a different tee.
  /// </summary>
  private readonly ref struct TeeConnections
  {
    internal TeeConnections(ReadOnlyList<EquipmentConnection> connections)
    {
      Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid);

      BeginTrunk = connections[0];
      EndTrunk = connections[1];
      Branch = connections[2];
    }

    internal EquipmentConnection BeginTrunk { get; }

    internal EquipmentConnection EndTrunk { get; }

    internal EquipmentConnection Branch { get; }
  }
}
