/*
 * Lists the repository objects an instance id refers to: first its data object, then the ids
 * yielded by walking its context's root path backward. GetModels maps each of these to its model
 * id, and both sequences are evaluated lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities;


internal static class InstanceIdExtensions
{
    public static IEnumerable<ModelId> GetModels(this InstanceId instanceId)
    {
        return instanceId.GetObjects().Select(objectId => objectId.ModelId);
    }

    public static IEnumerable<RepositoryObjectId> GetObjects(this InstanceId instanceId)
    {
        yield return instanceId.DataObjectId;

        foreach (var backwardPathId in instanceId.ContextId.RootPathId.Backward())
            yield return backwardPathId;
    }
}
