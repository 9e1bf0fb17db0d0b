using System.Collections.Generic;
using System.Threading;

using Prisarix.Collections.WriteProtected.Constant.List;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.SceneUpdating;

/// <summary>
/// Определяет последовательность обновления сцены на основе данных о состоянии графических объектов
/// и существующих настроек. К таким объектам относятся данные о видимости объекта, приоретизации
/// запросов на обновление
/// </summary>
public interface ISceneUpdatePrioritizer
{
    /// <summary>
    /// Returns a fixed order of the given ids by their graphic state, such as visibility.
    /// </summary>
    ConstantList<InstanceId> PrioritizeByGraphicState(
        IEnumerable<InstanceId> ids,
        CancellationToken cancellationToken);
}
