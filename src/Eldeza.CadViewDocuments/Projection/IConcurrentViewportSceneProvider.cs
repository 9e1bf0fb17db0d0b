using System.Threading;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Projection;

internal interface IConcurrentViewportSceneProvider
{
    /// <summary>
    /// The scene of a view's objects clipped to a viewport's volume.
    /// </summary>
    ViewportSceneBuildResult BuildViewportScene(ViewId viewId, ViewportCullingParameters cullingParameters,
        CancellationToken cancellationToken);
}
