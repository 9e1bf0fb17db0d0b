/*
 * Checks that two connection points can be joined by a symmetric duct bend, then adds or reuses
 * the bend family on the product and binds its transformation, rounding radius and angle to
 * formula strings built over the two connections' graphic-model transformations. Profile height
 * and width follow the first connection. The checks run in a fixed order and stop at the first
 * failure, whose output Create returns without editing the product. CanCreateRoundingRadius
 * evaluates the same expression as the rounding-radius formula, so a radius that Length cannot
 * hold is rejected before any formula is set.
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
using Prisarix.Common.StringFormatUtils;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationBendCreator : IVentilationEquipmentCreator
{
    public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Bend;

    /// <summary>
    /// The guards throw on a null product or an uninitialized list. The family is edited only after
    /// every consistency check has passed.
    /// </summary>
    public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections, EquipmentCreationParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));

        if (!CheckConnectionsConsistencyForBend(connections, out var result))
        {
            return result;
        }

        // Indexing 0 and 1 is reached only after the count check against 2 has passed.
        var firstConnection = connections[0];
        var secondConnection = connections[1];

        // The frame's origin is the first connection's position. The cross product of the two Z
        // axes is the normal of the bend plane and becomes the third axis. Crossing that normal
        // with the first Z axis gives the second axis, and the first connection's negated Z axis
        // is the third argument.
        product
            .GetOrAddFamily<IDuctBendVentilationEquipment>()
            .EditableFacade()
            .SetFormulaValue(
                b => b.Transformation,
                firstConnection.GraphicModel.AsPresence(),
                secondConnection.GraphicModel.AsPresence(),
                (first, second) =>
                    $"TransformationFromPositionAndAxes(" +
                    $"GetTranslation({first.Transformation}), " +
                    $"Normalize(CrossProduct(Normalize(CrossProduct(GetZAxis({first.Transformation}), GetZAxis({second.Transformation}))), GetZAxis({first.Transformation}))), " +
                    $"-GetZAxis({first.Transformation}), " +
                    $"Normalize(CrossProduct(GetZAxis({first.Transformation}), GetZAxis({second.Transformation}))))")
            .SetFormulaValue(
                b => b.RoundingRadius,
                firstConnection.GraphicModel.AsPresence(),
                secondConnection.GraphicModel.AsPresence(),
                (first, second) =>
                    $"(Distance(GetTranslation({first.Transformation}), GetTranslation({second.Transformation})) / 2) / (AngleCos(Angle(GetZAxis({first.Transformation}), GetZAxis({second.Transformation})) / 2))")
            .SetFormulaValue(
                b => b.Angle,
                firstConnection.GraphicModel.AsPresence(),
                secondConnection.GraphicModel.AsPresence(),
                (first, second) =>
                    $"PrincipalAngleWithTrimConversionStrategy(2 * (Degree(90) - (Angle(GetZAxis({first.Transformation}), GetZAxis({second.Transformation})) / 2)))")
            .SetValueDependent(
                b => b.ProfileHeight,
                firstConnection.Connection,
                connectionPoint => connectionPoint.Height)
            .SetValueDependent(
                b => b.ProfileWidth,
                firstConnection.Connection,
                connectionPoint => connectionPoint.Width);

        return FallibleCommandOutput.Success();
    }

    /// <summary>
    /// Count is checked first because the later steps index connections[0] and connections[1]
    /// directly. Each step sets result only when it fails.
    /// </summary>
    private static bool CheckConnectionsConsistencyForBend(
        ReadOnlyList<EquipmentConnection> connections,
        [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        if (!connections.IsConnectionCountConsistency(expectedConnectionCount: 2, out result))
        {
            return false;
        }

        if (!connections.AllConnectionsWithDifferentPositions(out result))
        {
            return false;
        }

        if (!connections[0].IsHasSameProfileSizeWith(connections[1], out result))
        {
            return false;
        }

        if (!AreConnectionsEquidistantFromAxesIntersection(connections[0], connections[1], out result))
        {
            return false;
        }

        return CanCreateRoundingRadius(connections[0], connections[1], out result);
    }

    /// <summary>
    /// Computes half the distance divided by the cosine of half the angle between the Z axes, the
    /// same value as the RoundingRadius formula. If Length.TryCreate rejects it, the bend fails
    /// with RoundingRadiusIsTooSmall.
    /// </summary>
    private static bool CanCreateRoundingRadius(
        EquipmentConnection first,
        EquipmentConnection second,
        [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        var angleBetweenConnections =
            first.Matrix.ZAxis.AngleTo(second.Matrix.ZAxis, epsilon: 1e-5) / 2d;

        var distanceBetweenConnection = first.Matrix.Translation.DistanceTo(second.Matrix.Translation);

        if (Length.TryCreate(distanceBetweenConnection / 2d / Angle.Cos(angleBetweenConnections), out _))
        {
            result = null;
            return true;
        }

        result = FallibleCommandOutput.Fail(Strings.RoundingRadiusIsTooSmall);
        return false;
    }

    /// <summary>
    /// Casts a ray backwards along each connection's Z axis and requires a single intersection,
    /// otherwise it fails with IncorrectDirectionOfConnectionPoints. Both points must then lie at
    /// the same distance from that intersection within Distance.Epsilon. Example: (1,0,0) with Z
    /// (1,0,0) and (0,1,0) with Z (0,1,0) meet at the origin at distances 1 and 1, so they pass.
    /// </summary>
    private static bool AreConnectionsEquidistantFromAxesIntersection(EquipmentConnection first, EquipmentConnection second, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Position3D intersection = default;

        if (!LineIntersectionHelper.TryGetSingleIntersectionPointForTwoRays(
                first.Matrix.Translation,
                -first.Matrix.ZAxis,
                second.Matrix.Translation,
                -second.Matrix.ZAxis,
                out intersection))
        {
            result = FallibleCommandOutput.Fail(Strings.IncorrectDirectionOfConnectionPoints);
            return false;
        }

        var firstDistance = first.Matrix.Translation.DistanceTo(intersection);
        var secondDistance = second.Matrix.Translation.DistanceTo(intersection);

        if (!firstDistance.Equals(secondDistance, Distance.Epsilon))
        {
            result = FallibleCommandOutput.Fail(Strings.TheElbowIsNotSymmetrical);
            return false;
        }

        result = null;
        return true;
    }
}
