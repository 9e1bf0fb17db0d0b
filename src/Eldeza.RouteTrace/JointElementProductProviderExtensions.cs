using System.Collections.Generic;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

/// <summary>
/// The joint element components of a project's products for one connection, taken from
/// <see cref="IConcurrentJointElementProductProvider.GetJointElements(IRepositoryReadAccess)"/>. Written from its caller
/// (Eldeza.ServerUtils's axial joint element candidate provider); no file of the first commit holds it.
/// </summary>
public static class JointElementProductProviderExtensions
{
    /// <summary>
    /// Every joint element of a whitelisted product that can join the victim connection to the trace connection point
    /// (its From side of the victim's geometry, its To side of the trace's, its trunk allowed at the victim), laid with
    /// its From side on the victim in each turn the two sides allow, on its centre axes. Elements whose centre axes do
    /// not meet are left out.
    /// </summary>
    public static IReadOnlyList<JointElementComponent> GetJointElementComponents(
        this IConcurrentJointElementProductProvider provider,
        IRepositoryReadAccess readAccess,
        in ConnectionForJointElement victimConnection,
        TraceGeometry traceGeometry,
        ConnectionPointParameters traceConnectionPoint,
        JointElementProductsWhitelist jointElementProductsWhitelist)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(victimConnection);
        Guard.ThrowIf.Argument.IsNull(traceGeometry);
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceConnectionPoint.IsInitialized, nameof(traceConnectionPoint));
        Guard.ThrowIf.Argument.IsNull(jointElementProductsWhitelist);

        var components = new List<JointElementComponent>();
        foreach (var productJointElements in provider.GetJointElements(readAccess))
        {
            if (!jointElementProductsWhitelist.IsAllowed(productJointElements.Key.Id.ModelId))
            {
                continue;
            }

            foreach (var jointElement in productJointElements.Value)
            {
                if (!jointElement.CanBeUsedFor(victimConnection, traceConnectionPoint))
                {
                    continue;
                }

                // Only a trunk cut into the victim across its axis takes length of it; CanBeUsedFor allows a trunk
                // at a transverse incut point only.
                var allowedLengthRange = jointElement.TrunkLength.Equals(Distance.Zero, Distance.Epsilon)
                    ? ProductAllowedLengthRange.AtConnectionPoint
                    : ProductAllowedLengthRange.FromConnectionPointForTransverseInsertion;
                foreach (var relocated in jointElement.GetRelocatedRotationVariationsForFromSide(victimConnection))
                {
                    if (AxialJointElement.TryCreate(relocated, victimConnection, relocated.From.Position,
                            relocated.To.Position, out var axialJointElement))
                    {
                        components.Add(new JointElementComponent(
                            TurnTowardsTrace(axialJointElement, victimConnection.ConnectionPoint, traceConnectionPoint),
                            traceConnectionPoint, allowedLengthRange));
                    }
                }
            }
        }

        return components;
    }

    /// <summary>
    /// A victim whose orientation is free lays the element in one turn only; an element whose To side leaves the
    /// victim's axis is then turned about that axis so that its To side faces the trace (against the trace connection
    /// point's direction), as far as its angle allows. Any other element is kept as laid.
    /// </summary>
    private static AxialJointElement TurnTowardsTrace(AxialJointElement axialJointElement,
        ConnectionPointParameters victimConnectionPoint, ConnectionPointParameters traceConnectionPoint)
    {
        var victimDirection = victimConnectionPoint.Direction;
        var toDirection = axialJointElement.JointElement.To.Direction;
        if (victimConnectionPoint.IsOrientationFixed() || toDirection.IsParallel(victimDirection))
        {
            return axialJointElement;
        }

        // The turn keeps the From side's axis point; the element turns by the angle from the expected To direction to
        // the actual one, taken back.
        var expectedToDirection = traceConnectionPoint.RevertZDirectionAroundY().Direction;
        var angle = expectedToDirection.AngleTo(toDirection, in victimDirection);
        return AxialJointElementHelper.TryRotateAxialJointElementWithFixedFromAxisPosition(axialJointElement, angle,
            out var turned)
            ? turned
            : axialJointElement;
    }
}
