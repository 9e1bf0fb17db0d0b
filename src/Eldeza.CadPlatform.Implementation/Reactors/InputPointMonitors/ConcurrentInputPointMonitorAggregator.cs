/*
 * Binds the aggregator base class to input-point monitor listeners for the application lifetime,
 * sharing the holder type that CadInputPointMonitor iterates.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointMonitors
{
    using Eldeza.CadPlatform.Reactors.InputPointMonitors;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Prisarix.Common.Guard;

    [ResolveReactor(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentInputPointMonitorAggregator : ConcurrentReactorAggregator<IInputPointMonitor>
    {
        public ConcurrentInputPointMonitorAggregator(IConcurrentReactorListenerHolder<IInputPointMonitor> reactorHolder) : base(
            reactorHolder)
        {
            // The base constructor has already received the holder before this check runs.
            ThrowIf.Argument.IsNull(reactorHolder, nameof(reactorHolder));
        }
    }
}
