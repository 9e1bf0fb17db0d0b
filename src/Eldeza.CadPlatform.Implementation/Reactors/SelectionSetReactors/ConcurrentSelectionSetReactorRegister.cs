/*
 * Hooks the selection-set subscription applier into the application lifetime. On initialize, it
 * registers the applier as a document manager reactor so that it hears about document creation and
 * destruction. On deinitialize, it unregisters the same instance.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using CoreSelectionSetReactor = Eldeza.CadPlatform.Reactors.SelectionSetReactors.ISelectionSetReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

[ApplicationLifetimeReactor]
internal sealed class ConcurrentSelectionSetReactorRegister : IConcurrentApplicationLifetimeReactor
{
	private readonly ISelectionSetReactorSubscriptionApplier _documentReactor;

	public ConcurrentSelectionSetReactorRegister(ISelectionSetReactorSubscriptionApplier reactor)
	{
		Guard.ThrowIf.Argument.IsNull(reactor);

		_documentReactor = reactor;
	}

	public void OnInitialize(
		CadEnvironment environment,
		ExtendedCadEnvironment extendedCadEnvironment)
	{
		// The applier interface is cast to IDocManagerReactor. This works for
		// SelectionSetReactorSubscriptionApplier, which implements both interfaces, but throws
		// InvalidCastException for an implementation that does not.
		extendedCadEnvironment.DocManagerReactorRegistrator.Registrate((IDocManagerReactor)_documentReactor);
	}

	public void OnDeinitialize(
		ExtendedCadEnvironment extendedCadEnvironment)
	{
		// The same stored instance is unregistered, matching the one registered in OnInitialize.
		extendedCadEnvironment.DocManagerReactorRegistrator.Unregistrate((IDocManagerReactor)_documentReactor);
	}
}
