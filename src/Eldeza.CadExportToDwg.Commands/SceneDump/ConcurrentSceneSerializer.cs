/*
 * Checks all three arguments for null and forwards them to a SceneSerializer that this instance
 * creates once rather than having it injected. This class does not dispose the destination stream;
 * its caller does.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

[InstancePerMatchingLifetimeScope(typeof (IProjectLifetimeTag))]
internal sealed class ConcurrentSceneSerializer : IConcurrentSceneSerializer
{
    private readonly ISceneSerializer _sceneSerializer = new SceneSerializer();

    public void Serialize(Scene scene, SceneViewport viewport, Stream destination)
    {
        ThrowIf.Argument.IsNull(scene, nameof(scene));
        ThrowIf.Argument.IsNull(viewport, nameof(viewport));
        ThrowIf.Argument.IsNull(destination, nameof(destination));

        _sceneSerializer.Serialize(scene, viewport, destination);
    }
}
