/*
 * Receives selection-change notifications from the CAD interop layer and passes each one to every
 * registered platform selection-set listener. The interop environment is converted once through
 * the environment factory, and that converted environment is what the listeners receive. The
 * listener holder is shared with the aggregator that collects those listeners.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.SelectionSetReactor;
using CoreSelectionSetReactor = Eldeza.CadPlatform.Reactors.SelectionSetReactors.ISelectionSetReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CadSelectionSetReactor : ICadSelectionSetReactor, ISelectionSetReactor
{
	private readonly IConcurrentReactorListenerHolder<CoreSelectionSetReactor> _reactorListenerHolder;
	private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

	public CadSelectionSetReactor(
		IConcurrentReactorListenerHolder<CoreSelectionSetReactor> reactorListenerHolder,
		IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
	{
		Guard.ThrowIf.Argument.IsNull(reactorListenerHolder);
		Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory);
		
		_reactorListenerHolder = reactorListenerHolder;
		_cadEnvironmentFactory = cadEnvironmentFactory;
	}

	public void SelectionChanged(
		Prisarix.CadInterop.CadEnvironment cadEnvironment,
		SelectionSet selectionSet,
		CadDatabaseId databaseId)
	{
		// The environment is a struct and cannot be null, so its IsInitialized flag is checked to
		// reject a default value.
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(databaseId);
		
		// The conversion happens once, before the loop, so all listeners get the same converted
		// environment.
		CadEnvironment convertedEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		// GetListeners returns an ImmutableArray snapshot, so listeners added or removed during
		// this loop only affect later notifications. An exception from one listener is not caught
		// here and stops the remaining ones.
		foreach (CoreSelectionSetReactor selectionSetReactor in _reactorListenerHolder.GetListeners())
			selectionSetReactor.SelectionChanged(convertedEnvironment, selectionSet, databaseId);
	}
}
