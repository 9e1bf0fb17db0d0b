using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Container;
using Eldeza.Interceptors;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// Adjusts a connection-point instance to given grip coordinates through a write access.
/// </summary>
public interface IConcurrentConnectionPointInstanceAdjuster
{
    /// <summary>
    ///     Attempts to adjust the specified instance in accordance with the model of communication cross-sections
    ///     replacement. The algorithm for moving the current coordinates of its termination points to the coordinates of the
    ///     specified communications.
    /// </summary>
    /// <param name="writeAccess">
    ///     The signaling medil to the common model. It is used for changing measures of the 'model
    ///     adjusted instance' and 'victim', traversing the model along the related settlment configurations and modelling
    ///     transitions along the fittings.
    /// </param>
    /// <param name="productInstanceId">
    ///     The settings identifier of the 'model adjusted instance'. Any other values of this instance in the model are ignored
    ///     by the algorithm.
    /// </param>
    /// <param name="grips">
    ///     Coordinates of nodes. Indicate the current state of the instance. The instance passed points to the specified
    ///     coordinates. The number of coordinates corresponds to the number of instance lead-in points.
    /// </param>
    /// <param name="victimInstanceId">The identifier of the instance preventing the adjustment in the model.</param>
    bool TryAdjustConnection(RepositoryWriteAccess writeAccess, ProductInstanceId productInstanceId,
        ReadOnlyList<InstanceGrip> grips, out ProductInstanceId victimInstanceId);
}
