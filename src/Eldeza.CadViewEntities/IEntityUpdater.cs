/*
 * Runs a view update over entity ids obtained from a function, with a manual update step,
 * cancellation and a per-instance callback.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Threading;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities;

public interface IEntityUpdater
{
    void ExecuteViewUpdate(
        Func<ConstantList<ObjectIdForUpdate>> entityIdsProvider,
        Action manuallyUpdateObjects,
        CancellationToken cancellationToken,
        Action<InstanceId> onItemProcessed);
}
