/*
 * Ties the line-type loader to the lifetime of CAD documents. When a document is created, line
 * types are loaded into its database. Just before the document is destroyed, they are unloaded by
 * that database's id. A failed load throws nothing: it publishes a warning notification through
 * the event publisher. All other document-manager events are handled with empty bodies.
 */
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadPlatform.Implementation.Resources;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[CadReactor]
internal sealed class LoadLineTypeFileDocumentReactor : IDocManagerReactor<IApplicationLifetimeTag>
{
	private readonly IConcurrentLineTypeLoader _lineTypeLoader;
	private readonly IConcurrentEventPublisher _eventPublisher;

	public LoadLineTypeFileDocumentReactor(
		[NotNull]IConcurrentLineTypeLoader lineTypeLoader, [NotNull]IConcurrentEventPublisher eventPublisher)
	{
		// The event publisher is checked before the loader, so when both are null the exception
		// names eventPublisher.
		Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		Guard.ThrowIf.Argument.IsNull(lineTypeLoader, nameof(lineTypeLoader));

		_lineTypeLoader = lineTypeLoader;
		_eventPublisher = eventPublisher;
	}

	public void DocumentCreated(CadEnvironment cadEnvironment,
		CadDocumentCookie document)
	{
		// cadEnvironment is a struct, so it is checked through IsInitialized instead of against
		// null. Its OpenCadObjectService is passed on to the loader.
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(document, nameof(document));

		// A false result shows the CouldNotLoadLineTypes text at Warning level, and the handler
		// then returns normally.
		if (!_lineTypeLoader.TryLoadLineTypes(document.Database,
				cadEnvironment.OpenCadObjectService))
		{
			_eventPublisher.PublishNotification(Strings.CouldNotLoadLineTypes,
				NotificationLevel.Warning);
		}
	}

	public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document)
	{
		Guard.ThrowIf.Argument.IsNull(document, nameof(document));

		// Casting to CadDatabaseReadonlyCookie gives the database Id that unloading is keyed on.
		_lineTypeLoader.UnloadLineTypes(((CadDatabaseReadonlyCookie) document.Database).Id);
	}

	/// <summary>
	/// DocumentDestroyed gets only a file name with no database, so the unloading is done in
	/// DocumentToBeDestroyed instead.
	/// </summary>
	public void DocumentDestroyed( CadEnvironment cadEnvironment, string fileName)
	{
	}

	public void DocumentLockModeChanged(CadEnvironment cadEnvironment,
		IDocManagerReactorController reactorController,
		CadDocumentCookie document, DocLockMode myPreviousMode,
		DocLockMode myCurrentMode, DocLockMode currentMode, string commandName)
	{
	}

	public void DocumentToBeActivated(CadEnvironment cadEnvironment,
		CadDocumentCookie documentActivating)
	{
	}

	public void DocumentToBeDeactivated(CadEnvironment cadEnvironment,
		CadDocumentCookie documentActivated)
	{
	}

	public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation)
	{
	}

	public void DocumentActivated(CadEnvironment cadEnvironment,
		CadDocumentCookie document)
	{
	}
}
