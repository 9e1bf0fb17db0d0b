using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView.DataProvider.Data;

/// <summary>
/// The instances each group of a table view profile takes, by the group's id.
/// </summary>
public sealed class InstancesInGroups
{
    private readonly ConstantDictionary<InstanceId, InstancesCollection> _instancesByGroupId;

    internal InstancesInGroups(ConstantDictionary<InstanceId, InstancesCollection> instancesByGroupId)
    {
        _instancesByGroupId = instancesByGroupId;
    }

    /// <summary>
    /// The instances of the group; a group the filters did not reach is an error.
    /// </summary>
    public InstancesCollection GetInstancesByGroupId(InstanceId groupId) => _instancesByGroupId[groupId];
}
