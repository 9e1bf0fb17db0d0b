using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed partial class ConnectionPointNode
{
    /// <summary>
    /// The node reached from <paramref name="precedingNode"/> through the joint element attached by
    /// <paramref name="attachmentSide"/>; its orientation is the preceding one turned by the placement.
    /// </summary>
    public ConnectionPointNode(IConnectionPoint connectionPoint, ConnectionPointNode precedingNode,
        TypedJointElement attachedJointElement, in UnitQuaternion placement, JointElementAttachmentSide attachmentSide)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPoint);
        Guard.ThrowIf.Argument.IsNull(precedingNode);
        Guard.ThrowIf.Argument.IsNull(attachedJointElement);

        ConnectionPoint = connectionPoint;
        PrecedingAttachment = new JointElementAttachment(precedingNode, attachedJointElement, attachmentSide);
        Orientation = precedingNode.Orientation * placement;
    }
}
