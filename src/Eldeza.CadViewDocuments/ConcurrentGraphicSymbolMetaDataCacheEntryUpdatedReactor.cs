/*
 * Handles batches of graphic symbol metadata cache updates. Each distinct document path in the
 * batch is turned into its block table record name. Inside the CAD context executor, every open
 * document is searched for those records, and any found are erased under the document lock. Each
 * document that lost a record then has its view document refresh its entities. After an erase, the
 * parts provider's lookup by the same hashed name misses, so the symbol is cloned again from its
 * drawing.
 */
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Services;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.GraphicSymbol.EventArgs;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGraphicSymbolMetaDataCacheEntryUpdatedReactor :
        IConcurrentEventSubscriber<object, GraphicSymbolMetaDataCacheEntryUpdatedEventArgs,
            IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentCadContextExecutor _contextExecutor;
        /// <summary>
        /// Only lookups by database id are needed here, so the container is kept through its
        /// read-only interface.
        /// </summary>
        private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
        private readonly IConcurrentGraphicSymbolPartsProvider _graphicSymbolPartsProvider;

        public ConcurrentGraphicSymbolMetaDataCacheEntryUpdatedReactor(
            IConcurrentCadContextExecutor contextExecutor,
            IConcurrentDwgViewDocumentContainer documentContainer,
            IConcurrentGraphicSymbolPartsProvider graphicSymbolPartsProvider)
        {
            Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
            Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPartsProvider, nameof(graphicSymbolPartsProvider));

            _contextExecutor = contextExecutor;
            _documentContainer = documentContainer;
            _graphicSymbolPartsProvider = graphicSymbolPartsProvider;
        }

        public Task OnRaise(EventPack<GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            // Distinct runs before hashing, so three events for the same path give one name. The
            // list is built once and reused for every document inside the callback.
            var blockTableRecordNames = pack
                .Select(m => m.EventArgs.DocumentPath)
                .Distinct()
                .Select(_graphicSymbolPartsProvider.PathToBlockTableRecordName)
                .ToList();

            _contextExecutor.Send(env =>
            {
                var documents = env.DocManager.GetDocuments();

                foreach (var doc in documents)
                {
                    var databaseCookie = doc.Database;
                    var isDocumentUpdated = false;

                    // The lock and the write-opened block table both end before UpdateEntities
                    // runs, so the refresh happens outside the lock.
                    using (doc.LockIt())
                    using (var blockTable = env.OpenCadObjectService.OpenBlockTableOrThrow(databaseCookie, OpenMode.ForWrite))
                    {
                        foreach (var blockTableRecordName in blockTableRecordNames)
                        {
                            // A document that never received this symbol has no such record and is
                            // skipped without change.
                            if (!env.OpenCadObjectService.TryOpenTableRecordByName(blockTableRecordName,
                                    blockTable.Object, OpenMode.ForWrite, out var blockTableRecord)) continue;

                            // The cookie closes the opened record once the erase is done.
                            using (var t = blockTableRecord.ToCookie())
                            {
                                blockTableRecord.Erase(true);
                                isDocumentUpdated = true;
                            }
                        }
                    }

                    // Only documents that lost at least one record are refreshed. A document with
                    // no matches causes no entity update.
                    if (isDocumentUpdated)
                    {
                        UpdateEntities(databaseCookie);
                    }
                }
            });

            // The work is handed to the executor through Send, and a completed task is returned.
            return Task.CompletedTask;
        }

        private void UpdateEntities(Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database)
        {
            // A database with no tracked view document is skipped silently.
            if (!_documentContainer.TryGetDocument(database.Id, out var dwgViewDocumentReference)) return;

            dwgViewDocumentReference.UpdateEntities();
        }
    }
}
