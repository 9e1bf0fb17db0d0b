/*
 * Builds the on-disk cache entry for one graphic symbol drawing. It reads the description and
 * category, saves them as a metadata file in the cache folder and renders a preview bitmap beside
 * it. It then publishes a cache-entry-updated event for the drawing's path. The four-argument
 * Create works with services the caller already holds, while the two-argument overload routes the
 * same work through the concurrent CAD context executor, which supplies those services. As an
 * event subscriber it also rebuilds entries for metadata-missing events, once per distinct event
 * in a batch.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.GraphicSymbol;
using Eldeza.GraphicSymbol.EventArgs;
using Eldeza.Notification;
using Eldeza.Utils;
using Prisarix.CadInterop.Services;
using Strings = Eldeza.CadGraphicSymbolObject.Resources.Strings;

namespace Eldeza.CadGraphicSymbolObject
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentGraphicSymbolCacheCreator :
        IConcurrentGraphicSymbolCacheCreator,
        IConcurrentEventSubscriber<object, GraphicSymbolMetaDataMissingEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IGraphicSymbolMetaDataReader _metadataReader;
        private readonly IGraphicSymbolPreviewGenerator _previewGenerator;
        private readonly IConcurrentCadContextExecutor _contextExecutor;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IGraphicSymbolMetaDataCacheManager _metaDataManager;

        public ConcurrentGraphicSymbolCacheCreator(
            IGraphicSymbolMetaDataReader metadataReader,
            IGraphicSymbolPreviewGenerator previewGenerator,
            IConcurrentCadContextExecutor contextExecutor,
            IConcurrentEventPublisher eventPublisher,
            IGraphicSymbolMetaDataCacheManager metaDataManager)
        {
            Guard.ThrowIf.Argument.IsNull(metaDataManager);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(contextExecutor);
            Guard.ThrowIf.Argument.IsNull(previewGenerator);
            Guard.ThrowIf.Argument.IsNull(metadataReader);

            _metadataReader = metadataReader;
            _previewGenerator = previewGenerator;
            _contextExecutor = contextExecutor;
            _eventPublisher = eventPublisher;
            _metaDataManager = metaDataManager;
        }

        /// <summary>
        /// A path that is too long and a failed preview both become warnings, not exceptions; a
        /// drawing the reader cannot open throws from the reader shown here, so no event is
        /// published then.
        /// </summary>
        public void Create(
            DocManager docManager,
            OpenCadObjectService openCadObjectService,
            string graphicSymbolPath,
            string cacheFolder)
        {
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPath);
            Guard.ThrowIf.Argument.IsNull(cacheFolder);

            // Normalising first means the length check, the reader, the preview and the published
            // event all see the same path, without an extended prefix.
            graphicSymbolPath = LongPathManager.NormalizePathWithExtendedPrefixRemoval(graphicSymbolPath);

            // An over-long path ends the call after the warning, before any folder is created or
            // file written.
            if (LongPathManager.IsPathTooLong(graphicSymbolPath))
            {
                _eventPublisher.PublishNotification(
                    Strings.LongPathWhenOpeningDWG(graphicSymbolPath),
                    NotificationLevel.Warning);

                return;
            }

            cacheFolder = LongPathManager.NormalizePathWithExtendedPrefixRemoval(cacheFolder);

            // CreateDirectory also creates any missing parent folders, so a nested cache path
            // needs no further setup.
            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
            }

            // Metadata is saved before the preview is attempted, so a failed preview still leaves
            // an up-to-date metadata file.
            GraphicSymbolMetaData metaData = _metadataReader.Read(docManager, openCadObjectService, graphicSymbolPath);
            _metaDataManager.SaveMetaData(metaData, Path.Combine(cacheFolder, GraphicSymbolConstants.MetaDataFileName));

            string bmpPath = Path.Combine(cacheFolder, GraphicSymbolConstants.PreviewFileName);

            if (!_previewGenerator.TryCreate(docManager, graphicSymbolPath, bmpPath))
            {
                _eventPublisher.PublishNotification(
                    Strings.FailedToUpdatePreview(graphicSymbolPath),
                    NotificationLevel.Warning);
            }

            // The update event is published even when the preview failed, so listeners learn about
            // the new metadata whatever state the bitmap is in.
            _eventPublisher.Publish(typeof(object), new GraphicSymbolMetaDataCacheEntryUpdatedEventArgs(graphicSymbolPath));
        }

        public void Create(string graphicSymbolPath, string cacheFolder)
        {
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPath);
            Guard.ThrowIf.Argument.IsNull(cacheFolder);

            // The executor supplies env, so callers that hold no DocManager or
            // OpenCadObjectService can still trigger a rebuild through this overload.
            _contextExecutor.Send(
                env =>
                {
                    Create(env.DocManager, env.OpenCadObjectService, graphicSymbolPath, cacheFolder);
                    return;
                });
        }

        public Task OnRaise(EventPack<GraphicSymbolMetaDataMissingEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            // Distinct uses the event-args type's own equality, so a repeated message in one batch
            // is rebuilt once only if that type compares by value; with reference equality every
            // message is rebuilt.
            foreach (GraphicSymbolMetaDataMissingEventArgs metaDataMessage in pack.Select(message => message.EventArgs).Distinct())
            {
                Create(metaDataMessage.DocumentPath, metaDataMessage.MetaDataFolder);
            }

            // All rebuilds have finished before this already-completed task is returned; nothing
            // here is awaited.
            return Task.CompletedTask;
        }
    }
}
