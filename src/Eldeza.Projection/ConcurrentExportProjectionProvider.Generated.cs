/*
 * Same shared base code as the drawing provider, but it exposes the export interfaces and keeps
 * separate dictionaries in its own instance.
 */
namespace Eldeza.Projection
{
    [global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
    internal sealed class ConcurrentExportProjectionProvider : global::Eldeza.Projection.ConcurrentProjectionProviderBase, global::Eldeza.Projection.IConcurrentExportProjectionProvider, global::Eldeza.Projection.IConcurrentExportProjectionStorage
    {
        public ConcurrentExportProjectionProvider()
        {
        }
    }
}
