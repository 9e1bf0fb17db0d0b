/*
 * Turns a product into a duck fitting that joins two parallel but offset connection points. Create
 * guards its inputs and runs CheckConnectionsConsistencyForDuck, which chains the shared
 * connection checks and then CheckDuckParametersConsistency. Only on success is the duck family
 * fetched or added. Its placement, length and shift are bound to formulas over both graphic
 * models, the angle is set from the parameters, and the profile size is tied to the first
 * connection point. Any failing check returns its failure output unchanged, and the product is not
 * edited.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

using AngleExtensions = Prisarix.Common.ValueObjects.Common.AngleExtensions;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationDuckCreator : IVentilationEquipmentCreator
{
    public VentilationEquipmentType EquipmentType => VentilationEquipmentType.Duck;

    public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections, EquipmentCreationParameters parameters)
    {
        Argument.IsNull(parameters, nameof(parameters));
        Argument.IsNull(product, nameof(product));
        Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));

        // Here parameters is read, unlike in the diffuser creator, so it is guarded too and passed
        // into the geometry check.
        if (!CheckConnectionsConsistencyForDuck(connections, parameters, out var result))
        {
            return result;
        }

        var firstConnection = connections[0];
        var secondConnection = connections[1];
        // The frame is rooted at the first point with its first axis opposite that point's Z axis.
        // The other two axes come from cross products of that Z axis with the normalized direction
        // from the second point to the first. They therefore lie in, and across, the plane holding
        // the offset.
        product.GetOrAddFamily<IDuckVentilationEquipment>()
            .EditableFacade()
            .SetFormulaValue(
                b => b.Transformation,
                firstConnection.GraphicModel.AsPresence(),
                secondConnection.GraphicModel.AsPresence(),
                (first, second) =>
                    $"TransformationFromPositionAndAxes(GetTranslation({first.Transformation}), -GetZAxis({first.Transformation}), Normalize(CrossProduct(GetZAxis({first.Transformation}), Normalize(CrossProduct(GetZAxis({first.Transformation}), Normalize(GetTranslation({first.Transformation}) - GetTranslation({second.Transformation})))))), Normalize(CrossProduct(GetZAxis({first.Transformation}), Normalize(GetTranslation({first.Transformation}) - GetTranslation({second.Transformation})))))")
            .SetFormulaValue(
                b => b.Length,
                firstConnection.GraphicModel.AsPresence(),
                secondConnection.GraphicModel.AsPresence(),
                (first, second) =>
                    $"Distance(GetTranslation({first.Transformation}), NearestPointAtLine(GetTranslation({second.Transformation}), GetTranslation({first.Transformation}), GetZAxis({first.Transformation})))")
            .SetFormulaValue(
                b => b.Shift,
                firstConnection.GraphicModel.AsPresence(),
                secondConnection.GraphicModel.AsPresence(),
                (first, second) =>
                    $"Distance(GetTranslation({second.Transformation}), NearestPointAtLine(GetTranslation({second.Transformation}), GetTranslation({first.Transformation}), GetZAxis({first.Transformation})))")
            .SetProperty(b => b.Angle, AngleExtensions.ToPrincipalAngle(parameters.Angle, AngleConversionStrategy.Trim))
            .SetValueDependent(b => b.ProfileHeight, firstConnection.Connection, connectionPoint => connectionPoint.Height)
            .SetValueDependent(b => b.ProfileWidth, firstConnection.Connection, connectionPoint => connectionPoint.Width);

        return FallibleCommandOutput.Success();
    }

    private static bool CheckConnectionsConsistencyForDuck(ReadOnlyList<EquipmentConnection> connections, EquipmentCreationParameters parameters, out IFallibleCommandOutput<EmptyOutput> result)
    {
        // Order matters: the count check must pass before connections[0] and connections[1] are
        // indexed. The parameter geometry is checked last, after the points are known to face
        // opposite ways off one axis with equal profiles.
        if (!connections.IsConnectionCountConsistency(2, out result))
        {
            return false;
        }

        if (!connections.AllConnectionsWithDifferentPositions(out result))
        {
            return false;
        }

        if (!connections[0].IsReversedAndNotCoaxialWith(connections[1], out result))
        {
            return false;
        }

        if (!connections[0].IsHasSameProfileSizeWith(connections[1], out result))
        {
            return false;
        }

        return CheckDuckParametersConsistency(connections, parameters, out result);
    }

    private static bool CheckDuckParametersConsistency(ReadOnlyList<EquipmentConnection> connections, EquipmentCreationParameters parameters, out IFallibleCommandOutput<EmptyOutput> result)
    {
        var firstTransformation = connections[0].Matrix;
        var secondTransformation = connections[1].Matrix;
        // The foot splits the offset into two parts: distanceFromFirst runs along the first axis,
        // and distanceFromSecond runs across it. For example, first at the origin with Z along X
        // and second at (1, 0.3, 0) gives a foot at (1, 0, 0), so the parts are 1 and 0.3.
        var nearestOnFirstAxis = secondTransformation.Translation.NearestPointAtLine(firstTransformation.Translation, firstTransformation.ZAxis);
        var distanceFromFirst = firstTransformation.Translation.DistanceTo(nearestOnFirstAxis).Meter;
        var distanceFromSecond = secondTransformation.Translation.DistanceTo(nearestOnFirstAxis).Meter;

        // A rejected along-axis distance is reported as zero length. A rejected cross-axis
        // distance means the points lie on one line, which is reported as coaxial.
        if (!Length.TryCreate(distanceFromFirst, out _))
        {
            result = FallibleCommandOutput.Fail<EmptyOutput>(Resources.Strings.TheLengthIsZero);
            return false;
        }

        if (!Length.TryCreate(distanceFromSecond, out _))
        {
            result = FallibleCommandOutput.Fail<EmptyOutput>(Resources.Strings.ConnectionPointsAreCoaxial);
            return false;
        }

        // A tangent within 1e-05 of zero is refused before it is used as the divisor below.
        var tangent = Angle.Tan(parameters.Angle);
        if (tangent.IsZero(1e-05))
        {
            result = FallibleCommandOutput.Fail<EmptyOutput>(Resources.Strings.IncorrectAngle);
            return false;
        }

        // The run needed to cover the shift at this angle must fit within the length, within
        // Meter.Epsilon. With a 0.3 shift at 45 degrees the run is 0.3 / 1 = 0.3, so a length of
        // 0.2 fails. At 30 degrees the run is 0.3 / 0.577, about 0.52.
        if ((distanceFromSecond / tangent).GreaterThan(distanceFromFirst, Meter.Epsilon))
        {
            result = FallibleCommandOutput.Fail<EmptyOutput>(Resources.Strings.TheAngleIsTooSmall);
            return false;
        }

        // On success no failure output exists, so result is null.
        result = null;
        return true;
    }
}
