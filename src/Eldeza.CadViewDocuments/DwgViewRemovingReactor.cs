/*
 * Reacts to views being removed by detaching their drawing databases. DocumentsRemoving sends a
 * single callback through the CAD context executor. Inside it, each view id whose document is in
 * the container and whose database can be provided is detached; others are skipped. Afterwards,
 * one SourceSceneUpdated event per requested view id is published in a single batch. Events go out
 * even for views that had no document or no database and were therefore not detached.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Container;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DwgViewRemovingReactor : IViewRemovingReactor
{
    private readonly IConcurrentDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentDwgDocumentsDetacher     _documentsDetacher;
    private readonly IConcurrentCadContextExecutor       _contextExecutor;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public DwgViewRemovingReactor(
        IConcurrentDwgViewDocumentContainer documentContainer,
        IConcurrentDwgDocumentsDetacher     documentsDetacher,
        IConcurrentCadContextExecutor       contextExecutor,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(documentsDetacher);
        Guard.ThrowIf.Argument.IsNull(contextExecutor);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _documentContainer = documentContainer;
        _documentsDetacher = documentsDetacher;
        _contextExecutor = contextExecutor;
        _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// A null collection throws. An empty one still sends the callback and publishes an empty
    /// batch.
    /// </summary>
    public void DocumentsRemoving(IReadOnlyCollection<ViewId> viewIds)
    {
        Guard.ThrowIf.Argument.IsNull(viewIds);
            
        _contextExecutor.Send(env =>
        {
            foreach (var viewId in viewIds)
            {
                DetachIfAttached(env, viewId);
            }

            #region Рассылка события об обновлении
            // Runs inside the same callback, after every detach has been attempted.
            PublishSourceSceneUpdated(viewIds);
            #endregion
        });
    }

    private void DetachIfAttached(CadEnvironment cadEnvironment, ViewId viewId)
    {
        // A view with no document in the container is skipped silently.
        if (!_documentContainer.TryGetDocument(viewId, out var document))
        {
            return;
        }

        // A document whose database cannot be provided is skipped without detaching.
        if (!cadEnvironment.CadDatabaseProvider.TryProvide(document.DwgDatabaseId, out var databaseCookie))
        {
            return;
        }

        _documentsDetacher
            .Detach(cadEnvironment, databaseCookie);
    }

    private void PublishSourceSceneUpdated(IReadOnlyCollection<ViewId> viewIds)
    {
        // Sized to the number of ids, so the list holds exactly one event per view id, and all are
        // published in one call.
        var updatedEvents = new List<EventArgs>(viewIds.Count);
        foreach (var viewId in viewIds)
        {
            updatedEvents.Add(new SourceSceneUpdatedEventArgs(viewId));
        }

        _eventPublisher.Publish(typeof(object), updatedEvents);
    }
}
