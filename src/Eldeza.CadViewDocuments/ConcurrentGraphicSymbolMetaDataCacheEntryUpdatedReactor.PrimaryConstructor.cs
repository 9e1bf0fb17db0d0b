/*
 * Handles metadata cache updates on any thread, skipping part metadata. For each registered view
 * document that reports an insert database, it queues work on that database's scheduler. For every
 * cached instance id known to the parts information provider, that work removes the stored entry
 * and erases the block built from the part's path. The returned task completes when the work for
 * every document has finished.
 */
using Eldeza.GraphicSymbol.EventArgs;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments;

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.CadPlatform;
using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.GraphicSymbol;

[LoggingInterceptor]
sealed class ConcurrentGraphicSymbolMetaDataCacheEntryUpdatedReactor(IConcurrentDwgViewDocumentDictionary documents) :
    IConcurrentEventSubscriber<object, GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    public Task OnRaise(EventPack<GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack)
    {
        if (pack.EventArgs.IsPartMetaData)
        {
            return Task.CompletedTask;
        }
        
        // The ids are materialized once and shared by the work queued for every document.
        var cachedInstanceIds = pack.EventArgs.CachedInstanceIds.ToConstant();

        var tasks = documents.GetDocumentIds().Select(viewId =>
        {
            // GetDocumentIds returns a snapshot, so a document removed after it was taken is
            // skipped here.
            if (documents.TryGetDocument(viewId, out var document) is false)
            {
                return Task.CompletedTask;
            }

            if (document!.TryGetInsertDatabaseId(out var databaseId) is false)
            {
                return Task.CompletedTask;
            }

            // Each document gets its own scheduler for its insert database, so its work runs in
            // that database's context.
            var databaseQueueScheduler = new CadDatabaseQueueScheduler(databaseId.Value);
            var cadController = databaseQueueScheduler.CadController;

            return cadController.ExecuteAsync((cancellationToken, scope) =>
            {
                foreach (var cachedInstanceId in cachedInstanceIds)
                {
                    var information = scope.Locator.Inject<GraphicSymbolPartsInformationProvider>(cancellationToken);

                    if (information.TryGetValue(cachedInstanceId, out var oldPartsInformation))
                    {
                        // The part path is computed before the entry is removed and is used only
                        // to derive the block name.
                        var partPath = Eldeza.GraphicSymbol.FileSystem.AbsoluteFileStoragePath.GetPartPath(cachedInstanceId.Value);

                        information.TryRemove(cachedInstanceId);

                        var cadEnvironment = scope.Locator.Inject<CadEnvironment>(cancellationToken);
                        
                        var blockName = scope.Locator.Inject<PartsProviderHelper>(cancellationToken).PathToBlockTableRecordName(partPath);

                        // If no block with the derived name exists, only the information entry is
                        // removed.
                        if (cadEnvironment.TransientScope.BlockTable.TryGetBlock(blockName, out var blockId))
                        {
                            blockId.Value.ObjectState = CadObjectState.Erased;
                        }
                    }
                }
            });
        });
        
        // Completes once all per-document tasks finish; a fault in any of them faults the combined
        // task.
        return Task.WhenAll(tasks);
    }
}
