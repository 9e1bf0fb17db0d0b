/*
 * Document manager reactor that attaches the shared CAD selection-set reactor to each document
 * when it is created, and detaches it just before the document is destroyed. This way selection
 * changes in every open document reach one reactor, which passes them on to the platform
 * listeners. The remaining document events need no change to these subscriptions, so their
 * handlers do nothing.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.CadInterop.Reactors.SelectionSetReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SelectionSetReactorSubscriptionApplier
	:
		ISelectionSetReactorSubscriptionApplier,
		IDocManagerReactor
{
	public SelectionSetReactorSubscriptionApplier(
		ICadSelectionSetReactor cadSelectionSetReactor)
	{
		Guard.ThrowIf.Argument.IsNull(cadSelectionSetReactor);

		_cadSelectionSetReactor = cadSelectionSetReactor;
	}

	public void DocumentCreated(
		Prisarix.CadInterop.CadEnvironment cadEnvironment,
		CadDocumentCookie document)
	{
		// The environment is a struct, so its IsInitialized flag stands in for the null check used
		// on the cookie.
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(document);
		
		// The injected reactor is cast to the interop ISelectionSetReactor. It must implement that
		// interface too, as CadSelectionSetReactor and its logging proxy do; otherwise this throws
		// InvalidCastException.
		cadEnvironment.SelectionSetReactorRegister.AddReactor(document, (ISelectionSetReactor)_cadSelectionSetReactor);
	}

	public void DocumentToBeDestroyed(
		Prisarix.CadInterop.CadEnvironment cadEnvironment,
		CadDocumentCookie document)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(document);
		
		// Removal uses the same instance and the same document cookie as the matching AddReactor
		// call, while the document still exists.
		cadEnvironment.SelectionSetReactorRegister.RemoveReactor(document, (ISelectionSetReactor)_cadSelectionSetReactor);
	}

	/// <summary>
	/// Detaching already happened in DocumentToBeDestroyed, and only a file name is available here,
	/// so there is nothing to do.
	/// </summary>
	public void DocumentDestroyed(Prisarix.CadInterop.CadEnvironment cadEnvironment, string fileName)
	{
	}

	/// <summary>
	/// Lock-mode and activation changes do not affect which documents carry the selection reactor,
	/// so this and the following handlers are empty.
	/// </summary>
	public void DocumentLockModeChanged(Prisarix.CadInterop.CadEnvironment cadEnvironment, IDocManagerReactorController reactorController,
		CadDocumentCookie document, DocLockMode myPreviousMode,
		DocLockMode myCurrentMode, DocLockMode currentMode,
		string commandName)
	{
	}

	public void DocumentToBeActivated(Prisarix.CadInterop.CadEnvironment cadEnvironment,
		CadDocumentCookie documentActivating)
	{
	}

	public void DocumentToBeDeactivated(Prisarix.CadInterop.CadEnvironment cadEnvironment,
		CadDocumentCookie documentActivated)
	{
	}

	public void DocumentActivationModified(Prisarix.CadInterop.CadEnvironment cadEnvironment,
		bool activation)
	{
	}

	public void DocumentActivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie document)
	{
	}

	private readonly ICadSelectionSetReactor _cadSelectionSetReactor;
}
