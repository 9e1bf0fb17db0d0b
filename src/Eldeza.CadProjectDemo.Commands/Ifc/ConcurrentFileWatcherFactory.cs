/*
 * Creates a new FileWatcher for the given full path and callbacks on every call, after rejecting
 * null arguments, while the factory itself lives once per project lifetime scope.
 */
using JetBrains.Annotations;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFileWatcherFactory : IConcurrentFileWatcherFactory
{
#region Interface IConcurrentFileWatcherFactory

    public IFileWatcher Create([PathReference] string fullPath,
                               FileWatcherCallbacks callbacks)
    {
        ThrowIf.Argument.IsNull(fullPath);
        ThrowIf.Argument.IsNull(callbacks);

        return new FileWatcher(fullPath, callbacks);
    }

#endregion
}
