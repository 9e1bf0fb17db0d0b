/*
 * Turns a chosen sequence of aligned joint elements and straight-element products into a finished
 * route. ComputeRemainingDisplacement gives the vector, in meters, that straight elements must
 * still span once the joint elements' own offsets are removed.
 * BuildRouteWithStraightAndJointElements walks the slots from the start connection, placing
 * straight elements and moving a running position along each slot, then pins that slot's joint
 * element there.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed partial class ConcurrentAutomaticTraceRouteBuilder
{
    /// <summary>
    /// What the straight elements have to cover: from the start connection to the end connection, less what
    /// each joint element covers from its start-facing to its end-facing connection.
    /// </summary>
    private static Vector3 ComputeRemainingDisplacement(in AutomaticTraceRouteTerminalConnections terminalConnections,
        in JointElementsSequence jointElementsSequence)
    {
        // Worked example: start (0,0,0), end (3,0,2) and one joint offset (0.5,0,0.5) give a
        // remaining (2.5,0,1.5) meters.
        var displacement = GetDisplacement(terminalConnections.StartConnection.ConnectionPoint.Position,
            terminalConnections.EndConnection.ConnectionPoint.Position);

        foreach (var jointElement in jointElementsSequence.AlignedJointElements)
        {
            var offset = jointElement.StartToEndConnectionOffset;
            displacement = new Vector3(displacement.X - Meter.ValueInMeter(offset.X), displacement.Y - Meter.ValueInMeter(offset.Y),
                displacement.Z - Meter.ValueInMeter(offset.Z));
        }

        return displacement;
    }

    /// <summary>
    /// Lays the elements from the start connection: in each slot its straight element (where a product was
    /// chosen) along the slot's direction, then the joint element of that slot pinned to the reached position.
    /// </summary>
    private AutomaticTraceRoute BuildRouteWithStraightAndJointElements(AutomaticTraceRouteTerminalConnections terminalConnections,
        in JointElementsSequence jointElementsSequence, ReadOnlyList<ProductId?> straightElementProductIds,
        StraightElementLengths lengthsForAvailableStraightElements)
    {
        var routeElementsBuilder = ConstantList.CreateBuilder<AutomaticTraceElement>();
        var attachmentConnections = jointElementsSequence.AttachmentConnections;
        var beginConnection = terminalConnections.StartConnection.ConnectionPoint;
        var position = beginConnection.Position;
        // Indexes only the lengths of slots that have a product, so it moves separately from
        // slotIndex: products [p, null, q] read length 0 at slot 0 and length 1 at slot 2.
        var lengthIndex = 0;

        for (var slotIndex = 0; slotIndex < straightElementProductIds.Count; slotIndex++)
        {
            if (straightElementProductIds[slotIndex] is { } productId)
            {
                var lengthValue = lengthsForAvailableStraightElements[lengthIndex++];
                // If no straight element can be created, none is added, but the position below
                // still advances by the length, so the next joint lands at the same place.
                if (TryCreateStraightElement(in beginConnection, productId, lengthValue, out var straightElement))
                {
                    routeElementsBuilder.Add(new AutomaticTraceElement(straightElement));
                }

                // The advance follows the slot's attachment direction, and each coordinate of the
                // length is taken in meters.
                var direction = attachmentConnections[slotIndex].NormalizedDirection;
                position = new Position3D(position.X + Meter.FromMeter(direction.X * lengthValue),
                    position.Y + Meter.FromMeter(direction.Y * lengthValue), position.Z + Meter.FromMeter(direction.Z * lengthValue));
            }

            // Slots at or past the joint count get no joint element, as for a last straight run to
            // the end connection.
            if (slotIndex < jointElementsSequence.Count)
            {
                var jointElement = jointElementsSequence.AlignedJointElements[slotIndex].ChangePositionForStartFacingConnection(in position);
                routeElementsBuilder.Add(new AutomaticTraceElement(jointElement.TypedJointElement));
                // The next straight element starts at the joint's end-facing connection, and the
                // running position restarts from that connection's own position instead of the
                // summed lengths.
                beginConnection = jointElement.EndFacingConnection;
                position = beginConnection.Position;
            }
        }

        return new AutomaticTraceRoute(routeElementsBuilder.MoveToConstant(), terminalConnections);
    }

    /// <summary>
    /// Vector from one position to the other, with each component in meters.
    /// </summary>
    private static Vector3 GetDisplacement(in Position3D from, in Position3D to)
        => new(Meter.ValueInMeter(to.X - from.X), Meter.ValueInMeter(to.Y - from.Y), Meter.ValueInMeter(to.Z - from.Z));
}
