/*
 * Keeps the project's DWG view documents in step with the data caches that feed them. The
 * constructor fully refreshes every document already in the container. After that, top-level
 * changes to view representation data, template drawing data or stamp parts, and newly added
 * documents, each trigger a full refresh of the matching document. Any-level changes to space DWG
 * view data only ask the document to update its entities. A full refresh merges drawable cache
 * entries from four caches into one dictionary keyed by instance id. It then hands that dictionary
 * and the view's drawing data to the document inside a CAD environment action.
 */
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.Core.Container.Attributes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The container attribute gives each project-tagged lifetime scope its own instance of this
/// subscriber.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewDocumentRefresher :
    IConcurrentEventSubscriber<IDataCacheEntry<IViewDrawingRepresentationData>,
        TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>,
        TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>,
        TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<SheetStampParts>,
        TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>,
        AnyLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IConcurrentReadOnlyDwgViewDocumentContainer,
        ViewDocumentAddedEventArgs,
        IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    /// <summary>
    /// Runs the action that calls FullRefresh on a document, supplying the CAD environment it
    /// needs; the refresh data is built before Send is called.
    /// </summary>
    private readonly IConcurrentCadContextExecutor _contextExecutor;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    /// <summary>
    /// The representation data cache decides whether a view can be refreshed at all; the other
    /// three caches only add entries to the refresh dictionary when they hold data for the view.
    /// </summary>
    private readonly IConcurrentDataCache<IViewDrawingRepresentationData> _viewDrawingRepresentationDataCache;
    private readonly IConcurrentDataCacheWithCreation<DrawingDataByDwgViewTemplate> _drawingDataByViewTemplateCache;
    private readonly IConcurrentDataCacheWithCreation<DrawingDataByLeaderTemplate> _drawingDataByLeaderTemplateCache;
    private readonly IConcurrentDataCache<SheetStampParts> _sheetStampPartsCache;

    public ConcurrentViewDocumentRefresher(IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentCadContextExecutor contextExecutor, IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentDataCache<IViewDrawingRepresentationData> viewDrawingRepresentationDataCache,
        IConcurrentDataCacheWithCreation<DrawingDataByDwgViewTemplate> drawingDataByViewTemplateCache,
        IConcurrentDataCacheWithCreation<DrawingDataByLeaderTemplate> drawingDataByLeaderTemplateCache,
        IConcurrentDataCache<SheetStampParts> sheetStampPartsCache)
    {
        Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(viewDrawingRepresentationDataCache, nameof(viewDrawingRepresentationDataCache));
        Guard.ThrowIf.Argument.IsNull(drawingDataByViewTemplateCache, nameof(drawingDataByViewTemplateCache));
        Guard.ThrowIf.Argument.IsNull(drawingDataByLeaderTemplateCache, nameof(drawingDataByLeaderTemplateCache));
        Guard.ThrowIf.Argument.IsNull(sheetStampPartsCache, nameof(sheetStampPartsCache));

        _documentContainer = documentContainer;
        _contextExecutor = contextExecutor;
        _commandsClient = commandsClient;
        _viewDrawingRepresentationDataCache = viewDrawingRepresentationDataCache;
        _drawingDataByViewTemplateCache = drawingDataByViewTemplateCache;
        _drawingDataByLeaderTemplateCache = drawingDataByLeaderTemplateCache;
        _sheetStampPartsCache = sheetStampPartsCache;
        // Refreshing every document already present covers documents whose added events this
        // instance never handled, because the added-event handler only sees events delivered to
        // it.
        var documentIds = _documentContainer.GetDocumentIds();
        foreach (var documentId in documentIds)
        {
            RefreshDocument(documentId);
        }
    }

    /// <summary>
    /// Shared by the four top-level cache subscriptions. Each message's instance id is reduced to
    /// its top instance id and treated as a view id, and only views with a document are refreshed.
    /// Ids are not de-duplicated, so a view named twice in one pack is refreshed twice.
    /// </summary>
    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
        foreach (var message in pack)
        {
            var instanceId = message.EventArgs.InstanceId.GetTopInstanceId();
            var viewId = new ViewId(instanceId);
            if (_documentContainer.ContainsDocument(viewId))
            {
                RefreshDocument(viewId);
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Distinct collapses repeated instance ids so each document gets one UpdateEntities call per
    /// pack. Unlike the top-level handler, the id is used as a view id directly, and no call goes
    /// through the context executor.
    /// </summary>
    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
        foreach (var instanceId in pack.Select(m => m.EventArgs.InstanceId).Distinct())
        {
            if (_documentContainer.TryGetDocument(new ViewId(instanceId), out var dwgViewDocumentReference))
            {
                dwgViewDocumentReference.UpdateEntities();
            }
        }

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<ViewDocumentAddedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
        foreach (var message in pack)
        {
            var documentId = message.EventArgs.Id;
            // Ids the container does not hold are skipped, so FullRefresh is never attempted for a
            // missing document.
            if (_documentContainer.ContainsDocument(documentId))
            {
                RefreshDocument(documentId);
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Reads the cache data and builds the refresh dictionary on the calling thread; only the
    /// document lookup and FullRefresh run inside the action sent to the context executor.
    /// </summary>
    private void RefreshDocument(ViewId documentId)
    {
        // With no representation cache entry there is nothing to build from, so an
        // open-drawing-view command is sent for this single view and no refresh is done in this
        // call.
        if (!_viewDrawingRepresentationDataCache.TryGetCacheEntry(documentId.AsUntyped(),
                out var viewDrawingRepresentationDataCacheEntry))
        {
            _commandsClient.SendCommand(
                new OpenDrawingViewCommand(ConstantList.Create(documentId)));
            return;
        }

        var viewDrawingRepresentationData = viewDrawingRepresentationDataCacheEntry.GetData();
        // An entry whose data is null still leads to a refresh, with null passed as the drawing
        // data.
        var fullRefreshDrawingData = viewDrawingRepresentationData != null
            ? CreateFullRefreshDrawingData(viewDrawingRepresentationData, documentId)
            : null;
        _contextExecutor.Send(new CadEnvironmentAction(env =>
        {
            // The document is looked up again inside the action, so if the container no longer
            // holds it when the action runs, the action does nothing.
            if (_documentContainer.TryGetDocument(documentId, out var dwgViewDocumentReference))
            {
                dwgViewDocumentReference.FullRefresh(env, fullRefreshDrawingData);
            }
        }));
    }

    /// <summary>
    /// Fills one builder in a fixed order: leaders by leader template, then the representation's
    /// own objects, then view-template leaders and graphic symbols, then stamp parts. Each entry is
    /// added under its own Id.
    /// </summary>
    private FullRefreshDrawingData CreateFullRefreshDrawingData(IViewDrawingRepresentationData viewDrawingRepresentationData,
        ViewId viewId)
    {
        var graphicDatas = ConstantDictionary.CreateBuilder<InstanceId, IDataCacheEntry<IDrawableObjectData>>();
        AddLeadersByTemplate(viewId, graphicDatas);
        AddDrawingRepresentations(viewDrawingRepresentationData, graphicDatas);
        AddFamiliesByViewTemplate(viewId, graphicDatas);
        AddStampParts(viewId, graphicDatas);
        return new FullRefreshDrawingData(graphicDatas.MoveToConstant(),
            viewDrawingRepresentationData.DrawingViewData);
    }

    /// <summary>
    /// Adds nothing when the view-template cache has no data for the view; otherwise adds every
    /// leader entry and then every graphic symbol entry.
    /// </summary>
    private void AddFamiliesByViewTemplate(ViewId viewId, ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>>.Builder graphicDatas)
    {
        if (!_drawingDataByViewTemplateCache.TryGetCachedData(viewId.AsUntyped(), out var drawingDataByViewTemplate))
        {
            return;
        }

        foreach (var leaderDataCacheEntry in drawingDataByViewTemplate.Leaders.AllDataCacheEntries)
        {
            graphicDatas.Add(leaderDataCacheEntry.Id, leaderDataCacheEntry);
        }

        foreach (var graphicSymbolDataCacheEntry in drawingDataByViewTemplate.GraphicSymbolsData.AllDataCacheEntries)
        {
            graphicDatas.Add(graphicSymbolDataCacheEntry.Id, graphicSymbolDataCacheEntry);
        }
    }

    private void AddStampParts(ViewId viewId,
        ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>>.Builder graphicDatas)
    {
        if (!_sheetStampPartsCache.TryGetCachedData(viewId.AsUntyped(), out var sheetStampParts))
        {
            return;
        }

        // The key of each part pair is ignored; entries are stored under the cache entry's own Id.
        foreach (var (_, stampPartDataCacheEntry) in sheetStampParts.Parts)
        {
            graphicDatas.Add(stampPartDataCacheEntry.Id, stampPartDataCacheEntry);
        }
    }

    private static void AddDrawingRepresentations(IViewDrawingRepresentationData viewDrawingRepresentationData,
        ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>>.Builder graphicDatas)
    {
        // Copies the representation's whole object map in one call; unlike the other sources, this
        // data is always present when a refresh is built.
        graphicDatas.AddRange(viewDrawingRepresentationData.ObjectsForRepresentation.AsReadOnly());
    }

    /// <summary>
    /// Adds nothing when the leader-template cache has no data for the view.
    /// </summary>
    private void AddLeadersByTemplate(ViewId viewId, ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>>.Builder graphicDatas)
    {
        if (!_drawingDataByLeaderTemplateCache.TryGetCachedData(viewId.AsUntyped(),
                out var drawingDataByLeaderTemplate))
        {
            return;
        }

        foreach (var leaderGraphicDataCacheEntry in drawingDataByLeaderTemplate.Leaders)
        {
            graphicDatas.Add(leaderGraphicDataCacheEntry.Id, leaderGraphicDataCacheEntry);
        }
    }
}
