/*
 * Binds the aggregator base class to input-point filter listeners for the application lifetime,
 * working against the same listener holder type that CadInputPointFilter reads.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters
{
    using Eldeza.CadPlatform.Reactors.InputPointFilters;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Prisarix.Common.Guard;

    [ResolveReactor(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentInputPointFilterAggregator : ConcurrentReactorAggregator<IInputPointFilter>
    {
        public ConcurrentInputPointFilterAggregator(IConcurrentReactorListenerHolder<IInputPointFilter> reactorHolder) : base(reactorHolder)
        {
            // The base constructor has already received the holder before this check runs.
            ThrowIf.Argument.IsNull(reactorHolder, nameof(reactorHolder));
        }
    }
}
