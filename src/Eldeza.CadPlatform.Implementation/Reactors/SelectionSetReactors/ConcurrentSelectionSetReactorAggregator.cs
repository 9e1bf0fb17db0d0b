/*
 * Binds the generic reactor aggregator to the platform selection-set reactor interface. It hands
 * the aggregator the listener holder that CadSelectionSetReactor later reads from when it
 * distributes notifications.
 */
using Eldeza.CadPlatform.Implementation.Reactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using CoreSelectionSetReactor = Eldeza.CadPlatform.Reactors.SelectionSetReactors.ISelectionSetReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSelectionSetReactorAggregator : ConcurrentReactorAggregator<CoreSelectionSetReactor>
{
	public ConcurrentSelectionSetReactorAggregator(IConcurrentReactorListenerHolder<CoreSelectionSetReactor> reactorHolder)
		: base(reactorHolder)
	{
		// The base constructor has already received the holder by the time this check runs,
		// because the base call executes before the body.
		Guard.ThrowIf.Argument.IsNull(reactorHolder);
	}
}
