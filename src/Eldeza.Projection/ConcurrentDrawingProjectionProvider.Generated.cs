/*
 * Adds no members of its own, so every call runs the shared ConcurrentProjectionProviderBase code
 * on this instance's own dictionaries.
 */
namespace Eldeza.Projection
{
    [global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
    internal sealed class ConcurrentDrawingProjectionProvider : global::Eldeza.Projection.ConcurrentProjectionProviderBase, global::Eldeza.Projection.IConcurrentDrawingProjectionProvider, global::Eldeza.Projection.IConcurrentDrawingProjectionStorage
    {
        public ConcurrentDrawingProjectionProvider()
        {
        }
    }
}
