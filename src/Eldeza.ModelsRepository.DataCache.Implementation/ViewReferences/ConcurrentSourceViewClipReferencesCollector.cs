/*
 * Keeps, for each source view, the list of clips in host views that refer to it, and publishes
 * that list into a data cache whenever it changes. Two maps are kept in step under one lock: a
 * snapshot of each host view's entries, and per source view the (clip instance, host view)
 * references built from those snapshots. Each change first removes the host view's old snapshot,
 * then adds the new one, then pushes or clears the cache entry of each source view either step
 * touched.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSourceViewClipReferencesCollector :
        IConcurrentSourceViewClipReferencesCollector
    {
        /// <summary>
        /// Target of every push and clear, keyed by the source view id in untyped form.
        /// </summary>
        private readonly IConcurrentDataCacheInternal<ISourceViewClipReferencesData> _cache;

        // применяется внутри lock(_syncRoot)
        private readonly Dictionary<ViewId, List<ViewReferenceByViewClip>> _clipsBySourceView =
            new Dictionary<ViewId, List<ViewReferenceByViewClip>>();

        // "слепок" актуального состояния элементов композиции для хост-вида
        private readonly Dictionary<ViewId, ConstantList<ViewClipEntry>> _clipEntriesByHostView =
            new Dictionary<ViewId, ConstantList<ViewClipEntry>>();

        /// <summary>
        /// Guards both maps and the pushes, so one change's cache updates finish before another
        /// change can alter the maps.
        /// </summary>
        private readonly object _syncRoot = new object();

        public ConcurrentSourceViewClipReferencesCollector(
            IConcurrentDataCacheInternal<ISourceViewClipReferencesData> cache)
        {
            Guard.ThrowIf.Argument.IsNull(cache, nameof(cache));

            _cache = cache;
        }

        public void OnViewClipsChanged(ViewId hostViewId, ConstantList<ViewClipEntry> entries)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(entries.IsValid, nameof(entries));

            lock (_syncRoot)
            {
                var affectedSourceViews = RemoveClipEntriesAndCollectAffectedSourceViews(hostViewId);

                // Example: host H had clips from S1 and S2 and now sends entries from S2 and S3.
                // Removal affects S1 and S2 and drops S1's emptied list, and adding affects S2 and
                // S3. So S1 is cleared while S2 and S3 are pushed. With zero entries no snapshot
                // is stored, leaving the same state as ForgetView.
                if (entries.Count > 0)
                {
                    foreach (var entry in entries)
                    {
                        if (!_clipsBySourceView.TryGetValue(entry.SourceViewId, out var clips))
                        {
                            clips = new List<ViewReferenceByViewClip>();
                            _clipsBySourceView[entry.SourceViewId] = clips;
                        }

                        clips.Add(new ViewReferenceByViewClip(entry.ClipInstanceId, hostViewId));

                        affectedSourceViews.Add(entry.SourceViewId);
                    }

                    _clipEntriesByHostView[hostViewId] = entries;
                }

                // публикуем ссылки всем _затронутым_ видам-источникам
                PushAffectedSourceViews(affectedSourceViews);
            }
        }

        public void ForgetView(ViewId hostViewId)
        {
            lock (_syncRoot)
            {
                // хост-вид удаляется, а слепок его структуры clip-refs сбрасывается
                var affectedSourceViews = RemoveClipEntriesAndCollectAffectedSourceViews(hostViewId);

                // публикуем ссылки всем _затронутым_ видам-источникам
                PushAffectedSourceViews(affectedSourceViews);
            }
        }

        private HashSet<ViewId> RemoveClipEntriesAndCollectAffectedSourceViews(ViewId hostViewId)
        {
            var affectedSourceViews = new HashSet<ViewId>();

            // A host view with no stored snapshot yields an empty set, so nothing is pushed.
            if (!_clipEntriesByHostView.Remove(hostViewId, out var entries))
            {
                return affectedSourceViews;
            }

            foreach (var entry in entries)
            {
                if (_clipsBySourceView.TryGetValue(entry.SourceViewId, out var clips))
                {
                    // List.Remove drops the first equal reference, once per snapshot entry, so
                    // duplicate entries are removed as often as they were added.
                    clips.Remove(new ViewReferenceByViewClip(entry.ClipInstanceId, hostViewId));
                    affectedSourceViews.Add(entry.SourceViewId);

                    // Only sources that still have references stay in the map. The push step then
                    // clears the cache entry of a removed source.
                    if (clips.Count == 0)
                    {
                        _clipsBySourceView.Remove(entry.SourceViewId);
                    }
                }
            }

            return affectedSourceViews;
        }

        private void PushAffectedSourceViews(ReadOnlySet<ViewId> affectedSourceViews)
        {
            foreach (var sourceViewId in affectedSourceViews)
            {
                if (_clipsBySourceView.TryGetValue(sourceViewId, out var clips) && clips.Count > 0)
                {
                    _cache.PushData(sourceViewId.AsUntyped(), new SourceViewClipReferencesData(clips.ToConstantList()));
                }
                else
                {
                    _cache.ClearData(sourceViewId.AsUntyped());
                }
            }
        }
    }
}
