/*
 * Binds the generic reactor aggregator to the platform view reactor interface. It hands the
 * aggregator the listener holder that CadViewReactor reads from when forwarding view
 * notifications.
 */
using Eldeza.CadPlatform.Implementation.Reactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using CoreViewReactor = Eldeza.CadPlatform.Reactors.ViewReactors.IViewReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.ViewReactors;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentViewReactorAggregator : ConcurrentReactorAggregator<CoreViewReactor>
{
	public ConcurrentViewReactorAggregator(IConcurrentReactorListenerHolder<CoreViewReactor> reactorHolder)
		: base(reactorHolder)
	{
		// This check runs after the base constructor has already received the holder.
		Guard.ThrowIf.Argument.IsNull(reactorHolder);
	}
}
