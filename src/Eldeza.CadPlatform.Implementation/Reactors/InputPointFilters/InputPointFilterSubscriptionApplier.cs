/*
 * Attaches one shared input point filter to each CAD document and takes it off again just before
 * the document goes away. The constructor stores the injected filter. DocumentCreated hands that
 * filter to the environment's InputPointFilterRegister for the new document. DocumentToBeDestroyed
 * asks the same register to remove the filter for that document. The class implements the document
 * reactor interface that the registrator in this document registers with the document manager, so
 * these callbacks fire for document events.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;

/// <summary>
/// Attaches the filter to each document on creation and detaches it before the document is
/// destroyed; the remaining document events need no handling.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class InputPointFilterSubscriptionApplier : IInputPointFilterDocumentReactor
{
	public InputPointFilterSubscriptionApplier(
		ICadInputPointFilter cadInputPointFilter)
	{
		// A null filter is rejected here, before any document event could try to attach it.
		ThrowIf.Argument.IsNull(cadInputPointFilter, nameof(cadInputPointFilter));

		_cadInputPointFilter = cadInputPointFilter;
	}

	public void DocumentCreated(
		Prisarix.CadInterop.CadEnvironment cadEnvironment,
		CadDocumentCookie document)
	{
		// A default environment struct is rejected because the register is read from it on the
		// next line.
		ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		ThrowIf.Argument.IsNull(document, nameof(document));

		// One shared filter instance serves all documents.
		cadEnvironment.InputPointFilterRegister
			.SetInputPointFilter(document, _cadInputPointFilter);
	}

	public void DocumentToBeDestroyed(
		Prisarix.CadInterop.CadEnvironment cadEnvironment,
		CadDocumentCookie document)
	{
		ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		ThrowIf.Argument.IsNull(document, nameof(document));

		// Detached here rather than in DocumentDestroyed, because only this event still provides
		// the document.
		cadEnvironment.InputPointFilterRegister
			.RemoveInputPointFilter(document);
	}

	public void DocumentDestroyed(Prisarix.CadInterop.CadEnvironment cadEnvironment, string fileName)
	{
	}

	/// <summary>
	/// Lock mode and activation changes leave the filter attached since creation, so these bodies
	/// stay empty.
	/// </summary>
	public void DocumentLockModeChanged(
		Prisarix.CadInterop.CadEnvironment cadEnvironment,
		IDocManagerReactorController reactorController,
		CadDocumentCookie document,
		DocLockMode myPreviousMode,
		DocLockMode myCurrentMode,
		DocLockMode currentMode,
		string commandName)
	{
	}

	public void DocumentToBeActivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie documentActivating)
	{
	}

	public void DocumentToBeDeactivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie documentActivated)
	{
	}

	public void DocumentActivationModified(Prisarix.CadInterop.CadEnvironment cadEnvironment, bool activation)
	{
	}

	public void DocumentActivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie document)
	{

	}

	/// <summary>
	/// Set for every document; removal names only the document, never this instance.
	/// </summary>
	private readonly ICadInputPointFilter _cadInputPointFilter;
}
