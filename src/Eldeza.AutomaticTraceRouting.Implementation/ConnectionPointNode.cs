/*
 * Wraps a connection point as a node, storing its orientation as a unit quaternion built from the
 * point's matrix. The node's direction is that orientation's Z axis.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal sealed partial class ConnectionPointNode
{
    public ConnectionPointNode(in ConnectionPointParameters connectionPoint)
    {
        // Throws when the parameters struct is uninitialized.
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionPoint.IsInitialized, nameof(connectionPoint));

        ConnectionPoint = (IConnectionPoint)connectionPoint;
        // A node built from bare parameters has no preceding attachment.
        PrecedingAttachment = null;
        Orientation = UnitQuaternion.Create(connectionPoint.Matrix);
    }

    public IConnectionPoint ConnectionPoint { get; }
    public JointElementAttachment? PrecedingAttachment { get; }
    public UnitQuaternion Orientation { get; }

    public Vector3 NormalizedDirection => Orientation.ZAxis();
}
