/*
 * Immutable result saying whether a closing trace segment can connect directly and which joint
 * elements it involves. NoConnections is one shared instance holding false and an empty set.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Editor.Pipe.Events;

public sealed class ClosingTraceSegmentConnectionsData
{
    public ClosingTraceSegmentConnectionsData(
        bool canConnectDirectly,
        ConstantSet<ModelId> jointElementIds
    )
    {
        // A default ConstantSet has IsValid false and is rejected here, so every instance holds a
        // valid set.
        Guard.ThrowIf.Argument.IsStructNotInitialized(jointElementIds.IsValid, nameof(jointElementIds));

        CanConnectDirectly = canConnectDirectly;
        JointElementIds = jointElementIds;
    }

    public bool CanConnectDirectly { get; }

    public ConstantSet<ModelId> JointElementIds { get; }

    public static ClosingTraceSegmentConnectionsData NoConnections { get; } = new(false, ConstantSet<ModelId>.Empty);
}
