using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Projection;

/// <summary>
/// Builds and drops the projections of one view's instances in the background.
/// </summary>
public interface IConcurrentProjectionCoordinator : IDisposable
{
    /// <summary>
    /// Takes the instances' projections out of the storage and out of the rebuild queue.
    /// </summary>
    void RemoveProjection(ConstantList<InstanceId> instanceIds);

    /// <summary>
    /// Queues the instances for a rebuild of their projections.
    /// </summary>
    void ScheduleRebuild(ConstantList<InstanceId> instanceIds);
}
