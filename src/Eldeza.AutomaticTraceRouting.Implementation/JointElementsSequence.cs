/*
 * Builds the ordered joint elements of a route from two node chains, one headed by a start-side
 * node and one by an end-side node. Each chain is walked from its head back to its origin. Each
 * node's preceding element is rotated into the node's orientation and wrapped by which side faces
 * the route start. The start chain is written in reverse so it reads forward, and the end chain
 * follows it. Alongside, the attachment connections are recorded, beginning with the route begin
 * point.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal readonly struct JointElementsSequence
{
    /// <summary>
    /// Elements in route order, each wrapped so that its start-facing side is known.
    /// </summary>
    private readonly ITerminalConnectionsFacingJointElement[] _alignedJointElements;
    /// <summary>
    /// Index 0 is the route begin point and index i + 1 the connection after element i, so this
    /// array is one longer than _alignedJointElements in both constructors.
    /// </summary>
    private readonly ConnectionWithDirection[] _attachmentConnections;

    /// <summary>
    /// Used by Empty: no elements and a single connection at the begin point, since the public
    /// constructor rejects a zero element count.
    /// </summary>
    private JointElementsSequence(in ConnectionPointParameters routeBeginAttachmentPoint)
    {
        _alignedJointElements = Array.Empty<ITerminalConnectionsFacingJointElement>();
        _attachmentConnections = new ConnectionWithDirection[]
        {
            new ConnectionWithDirection(in routeBeginAttachmentPoint)
        };
    }

    public JointElementsSequence(in ConnectionPointParameters routeBeginAttachmentPoint,
        in ConnectionPointNodeInfo headNodeFromStartInfo, in ConnectionPointNodeInfo headNodeFromEndInfo)
    {
        Argument.IsStructNotInitialized(routeBeginAttachmentPoint.IsInitialized, nameof(routeBeginAttachmentPoint));

        (_alignedJointElements, _attachmentConnections) =
            AlignJointElementsAndCollectAttachmentConnections(in routeBeginAttachmentPoint, in headNodeFromStartInfo,
                in headNodeFromEndInfo);
    }

    public int Count => _alignedJointElements.Length;

    public ReadOnlyList<ITerminalConnectionsFacingJointElement> AlignedJointElements => _alignedJointElements;

    public ReadOnlyList<ConnectionWithDirection> AttachmentConnections => _attachmentConnections;

    public static JointElementsSequence Empty(in ConnectionPointParameters routeBeginAttachmentPoint)
    {
        Argument.IsStructNotInitialized(routeBeginAttachmentPoint.IsInitialized, nameof(routeBeginAttachmentPoint));
        return new JointElementsSequence(in routeBeginAttachmentPoint);
    }

    private static (ITerminalConnectionsFacingJointElement[] AlignedJointElements,
        ConnectionWithDirection[] AttachmentConnections)
        AlignJointElementsAndCollectAttachmentConnections(in ConnectionPointParameters routeBeginAttachmentPoint,
            in ConnectionPointNodeInfo headNodeFromStartInfo,
            in ConnectionPointNodeInfo headNodeFromEndInfo)
    {
        var countJointElementsFromStart = headNodeFromStartInfo.AttachedJointElementsCount;
        var countJointElementsFromEnd = headNodeFromEndInfo.AttachedJointElementsCount;

        var totalJointElementsCount = countJointElementsFromStart + countJointElementsFromEnd;
        // A zero total is rejected here; a sequence without joint elements has to come from Empty.
        Guard.ThrowIf.Variable.IsZero(totalJointElementsCount, nameof(totalJointElementsCount));

        var alignedJointElements = new ITerminalConnectionsFacingJointElement[(int)totalJointElementsCount];
        var attachmentConnections =
            new ConnectionWithDirection[(int)totalJointElementsCount + 1]; // node is for joint element, so +1

        attachmentConnections[0] = new ConnectionWithDirection(in routeBeginAttachmentPoint);

        // The start walk yields the head first, so slots fill downward. Example: 2 start and 1 end
        // elements give element slots 0..2 and connection slots 0..3. The start walk writes
        // element 1 then element 0, with connections 2 then 1. The end walk then writes element 2
        // with connection 3.
        var newJointElementIndex = (int)countJointElementsFromStart - 1;
        foreach (var (alignedNode, jointElement) in TraverseNodesAndAlignPrecedingJointElements(headNodeFromStartInfo,
                     ConnectionPointNodeOrigin.Start))
        {
            alignedJointElements[newJointElementIndex] = jointElement;
            attachmentConnections[newJointElementIndex + 1] =
                new ConnectionWithDirection(alignedNode.ConnectionPoint, alignedNode.NormalizedDirection);

            --newJointElementIndex;
        }

        newJointElementIndex = (int)countJointElementsFromStart;
        foreach (var (alignedNode, jointElement) in TraverseNodesAndAlignAttachedJointElements(headNodeFromEndInfo,
                     ConnectionPointNodeOrigin.End))
        {
            alignedJointElements[newJointElementIndex] = jointElement;
            // Unlike the start walk, the connection recorded here belongs to the preceding node,
            // and its direction is negated.
            attachmentConnections[newJointElementIndex + 1] =
                new ConnectionWithDirection(alignedNode.ConnectionPoint, -alignedNode.NormalizedDirection);

            ++newJointElementIndex;
        }

        return (alignedJointElements, attachmentConnections);
    }

    /// <summary>
    /// The parameters are taken by value because C# iterators cannot have in parameters. The walk
    /// is lazy, so its guards fire while the caller's foreach enumerates.
    /// </summary>
    private static IEnumerable<(ConnectionPointNode AlignedNode, ITerminalConnectionsFacingJointElement JointElement
            )>
        TraverseNodesAndAlignPrecedingJointElements(ConnectionPointNodeInfo headNodeInfo,
            ConnectionPointNodeOrigin nodeOrigin)
    {
        var currentNode = headNodeInfo.Node;
        for (var i = 0; i < headNodeInfo.AttachedJointElementsCount; ++i)
        {
            var typedJointElement = AlignPrecedingJointElement(currentNode, nodeOrigin);
            yield return (currentNode, typedJointElement);

            // The step back happens after each yield, so even after the last element a preceding
            // node, the origin, has to exist.
            currentNode = currentNode.PrecedingAttachment?.AttachmentNode;
            Guard.ThrowIf.Variable.IsNull(currentNode, nameof(currentNode));
        }

        // With the count used up, the walk should stand on the chain's origin, the node without a
        // preceding attachment; that condition is handed to Invariant.Failed.
        Invariant.Failed(currentNode.PrecedingAttachment is null, "Origin node was not reached");
    }

    private static IEnumerable<(ConnectionPointNode AlignedNode, ITerminalConnectionsFacingJointElement JointElement
            )>
        TraverseNodesAndAlignAttachedJointElements(ConnectionPointNodeInfo headNodeInfo,
            ConnectionPointNodeOrigin nodeOrigin)
    {
        var currentNode = headNodeInfo.Node;
        for (var i = 0; i < headNodeInfo.AttachedJointElementsCount; ++i)
        {
            var typedJointElement = AlignPrecedingJointElement(currentNode, nodeOrigin);

            var attachmentNode = currentNode.PrecedingAttachment?.AttachmentNode;
            Guard.ThrowIf.Variable.IsNull(attachmentNode, nameof(attachmentNode));
            yield return (attachmentNode, typedJointElement);

            currentNode = attachmentNode;
        }

        Invariant.Failed(currentNode.PrecedingAttachment is null, "Origin node was not reached");
    }

    private static ITerminalConnectionsFacingJointElement AlignPrecedingJointElement(ConnectionPointNode node,
        ConnectionPointNodeOrigin nodeOrigin)
    {
        var precedingAttachment = node.PrecedingAttachment;
        Guard.ThrowIf.Variable.IsNull(precedingAttachment, nameof(precedingAttachment));

        var typedJointElement = precedingAttachment.AttachedJointElement;
        var attachmentSideToPrecedingNode = precedingAttachment.AttachmentSide;

        // The zero origin means that only the node's three axes enter the relocation.
        var technicalPosition = Position3D.Zero;
        var attachmentSideToNodeTransformation = new TransformationMatrix(in technicalPosition, node.Orientation.XAxis(),
            node.Orientation.YAxis(), node.Orientation.ZAxis());
        // The side attached to the preceding node picks the relocation: From-attached elements
        // have their To side relocated, and To-attached elements their From side.
        var alignedTypedJointElement = attachmentSideToPrecedingNode switch
        {
            JointElementAttachmentSide.From => typedJointElement.With(typedJointElement.JointElement
                .RelocateToSide(attachmentSideToNodeTransformation)),
            JointElementAttachmentSide.To => typedJointElement.With(typedJointElement.JointElement.RelocateFromSide(
                attachmentSideToNodeTransformation)),
            _ => throw new ArgumentOutOfRangeException(nameof(attachmentSideToPrecedingNode),
                attachmentSideToPrecedingNode, null)
        };

        // The start-facing side flips with the chain's origin. A From-attached element faces the
        // start with From on the start chain but with To on the end chain, and a To-attached
        // element does the reverse.
        return (attachmentSideToPrecedingNode, nodeOrigin) switch
        {
            (JointElementAttachmentSide.From, ConnectionPointNodeOrigin.Start) =>
                new FromFacingStartJointElement(alignedTypedJointElement),
            (JointElementAttachmentSide.From, ConnectionPointNodeOrigin.End) =>
                new ToFacingStartJointElement(alignedTypedJointElement),
            (JointElementAttachmentSide.To, ConnectionPointNodeOrigin.Start) =>
                new ToFacingStartJointElement(alignedTypedJointElement),
            (JointElementAttachmentSide.To, ConnectionPointNodeOrigin.End) =>
                new FromFacingStartJointElement(alignedTypedJointElement),
            _ => throw new ArgumentOutOfRangeException(nameof(nodeOrigin), nodeOrigin, null)
        };
    }

    /// <summary>
    /// Tells which head node a walk began from; AlignPrecedingJointElement uses it to pick the
    /// wrapper type.
    /// </summary>
    private enum ConnectionPointNodeOrigin
    {
        Start,
        End
    }
}
