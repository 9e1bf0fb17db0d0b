using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.SceneUpdating;

/// <summary>
/// Реализует обновление сцены по заданиям
/// на обновление объектов.
/// </summary>
public interface IEntityQueueUpdater
{
    /// <summary>
    /// entityCount gives the number of items in entities so it need not be enumerated twice.
    /// </summary>
    Task UpdateEntitiesAsync(
        IEnumerable<InstanceIdForUpdate> entities,
        int entityCount,
        CancellationToken cancellationToken);
}
