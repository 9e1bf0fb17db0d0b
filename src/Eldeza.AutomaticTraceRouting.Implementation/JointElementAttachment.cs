/*
 * Records the node a typed joint element is attached to, and the side of attachment.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed record JointElementAttachment(ConnectionPointNode AttachmentNode,
                                              TypedJointElement AttachedJointElement,
                                              JointElementAttachmentSide AttachmentSide);
