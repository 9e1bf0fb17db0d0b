/*
 * Stores nothing; the constructor checks the reactor list for one lifetime tag and keeps it
 * reachable until the constructor ends.
 */
using Eldeza.CadPlatform.Reactors;
using Eldeza.Container;
using Prisarix.Common;

namespace Eldeza.CadPlatform.Implementation.Reactors;

public sealed class ReactorActivator<TLifetimeTag>
    where TLifetimeTag : INamedLifetimeTag
{
    public ReactorActivator(IReadOnlyList<ICadReactor<TLifetimeTag>> reactors)
    {
        Guard.ThrowIf.Argument.IsNull(reactors);

        GC.KeepAlive(reactors);
    }
}
