using System.Collections.Generic;
using System.Threading;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Projection;

internal interface IProjectionBvhUpdater
{
    /// <summary>
    /// Moves the changed instances' projected boxes in the index and tells which instances they touch.
    /// </summary>
    BvhUpdateResult UpdateBvh(DwgViewDocumentReference document, IReadOnlyCollection<InstanceId> instanceIds,
        CancellationToken cancellationToken);
}
