using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.SceneUpdating;

/// <summary>
/// The instance id to update.
/// </summary>
public readonly record struct InstanceIdForUpdate(
    InstanceId InstanceId,
    bool DataUpdated,
    bool ShouldUpdateDetailLevel);
