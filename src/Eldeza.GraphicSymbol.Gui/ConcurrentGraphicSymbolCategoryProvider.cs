/*
 * Assigns each cached graphic symbol a category: the shortest trailing part of its slash-separated
 * hierarchy that no other distinct hierarchy also ends with. The constructor and every
 * cache-changed event rebuild the whole map from the metadata cache, then tell subscribers that
 * categories were updated. TryProvide reads whichever snapshot is current and never locks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.GraphicSymbol.EventArgs;

namespace Eldeza.GraphicSymbol.Gui
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    public sealed class ConcurrentGraphicSymbolCategoryProvider : IConcurrentGraphicSymbolCategoryProvider,
        IConcurrentEventSubscriber<object, GraphicSymbolDataInMemoryCacheChangedEventArgs, IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentGraphicSymbolDataInMemoryCache _metaDataCache;
        private readonly IConcurrentEventPublisher _eventPublisher;
        /// <summary>
        /// Update replaces this immutable map by a single reference assignment, so a TryProvide
        /// running during a rebuild reads either the old map or the new one, never a half-built
        /// map.
        /// </summary>
        private ImmutableDictionary<string, string> _graphicSymbolCategories = ImmutableDictionary<string, string>.Empty;

        public ConcurrentGraphicSymbolCategoryProvider(
            IConcurrentGraphicSymbolDataInMemoryCache metaDataCache,
            IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(metaDataCache, nameof(metaDataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

            _metaDataCache = metaDataCache;
            _eventPublisher = eventPublisher;
            // The map is built here so that lookups work before the first cache-changed event
            // arrives.
            Update();
        }

        public bool TryProvide(string graphicSymbolPath, [MaybeNullWhen(false)] out string category)
        {
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPath, nameof(graphicSymbolPath));

            return _graphicSymbolCategories.TryGetValue(graphicSymbolPath, out category);
        }

        public Task OnRaise(
            EventPack<GraphicSymbolDataInMemoryCacheChangedEventArgs> pack)
        {
            Update();
            // The notice is published only after the new map is in place, so listeners that react
            // to it read updated categories.
            _eventPublisher.Publish(typeof(object), new GraphicSymbolCategoriesUpdatedEventArgs());

            return Task.CompletedTask;
        }

        private void Update()
        {
            // Distinct is case-insensitive, so hierarchies differing only in case count once in
            // the uniqueness test below.
            var hierarchies = _metaDataCache
                .Provide()
                .Select(d => d.Hierarchy)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            var graphicSymbolCategories = new Dictionary<string, string>();
            foreach (var data in _metaDataCache.Provide())
            {
                string? category = null;
                // Candidates go from shortest to longest, and the first one matched by fewer than
                // two hierarchies wins. With "Elec/Motors" and "Mech/Motors", "Motors" matches
                // both, so "Elec/Motors" is chosen. If no candidate is unique, the full hierarchy,
                // tried last, stays.
                foreach (string potentialCategory in GetPotentialCategoryNames(data.Hierarchy))
                {
                    category = potentialCategory;
                    if (hierarchies.Count(h =>
                        {
                            int index = h.LastIndexOf(potentialCategory, StringComparison.OrdinalIgnoreCase);
                            // The match must end the hierarchy and start at its beginning or just
                            // after a '/'. This stops "Motors" from matching "ServoMotors".
                            return index >= 0 && index == h.Length - potentialCategory.Length &&
                                   (index <= 0 || h[index - 1] == '/');
                        }) < 2)
                    {
                        break;
                    }
                }

                if (category != null)
                {
                    graphicSymbolCategories.Add(data.Path.Path, category);
                }
            }

            // Keys use the default ordinal, case-sensitive comparer, unlike the case-insensitive
            // hierarchy matching.
            _graphicSymbolCategories = graphicSymbolCategories.ToImmutableDictionary();
        }

        private IReadOnlyList<string> GetPotentialCategoryNames(string hierarchy)
        {
            // For "A/B/C" the loop yields "A/B/C", "B/C", "C", and reversing puts the shortest
            // first.
            var result = new List<string> { hierarchy };
            while (hierarchy.IndexOf('/', StringComparison.Ordinal) is var index && index >= 0)
            {
                hierarchy = hierarchy[(index + 1)..];
                result.Add(hierarchy);
            }

            result.Reverse();

            return result;
        }
    }
}
