/*
 * Mouse-click aggregator over the shared listener holder. All behavior comes from the base class.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Reactors.MouseClickedReactor;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentMouseClickReactorAggregator : ConcurrentReactorAggregator<IMouseClickReactor>
{
    public ConcurrentMouseClickReactorAggregator(
        IConcurrentReactorListenerHolder<IMouseClickReactor> reactorHolder) : base(reactorHolder)
    {
        // This null check runs only after the base constructor has already received the argument.
        Guard.ThrowIf.Argument.IsNull(reactorHolder);
    }
}
