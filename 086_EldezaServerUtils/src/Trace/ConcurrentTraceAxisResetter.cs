using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.RouteTrace;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ServerUtils.Trace
{
    /// <summary>
    /// Registered once per project lifetime scope.
    /// </summary>
    [IReadOnly]
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTraceAxisResetter : IConcurrentTraceAxisResetter
    {
    }
}
