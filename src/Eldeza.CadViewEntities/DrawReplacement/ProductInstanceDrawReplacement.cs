/*
 * Precomputes one composed draw transform for a product instance and for each instance nested
 * below it. Initialize walks the instance tree once, using a stack. For each instance it asks
 * every replacement whose highlighting mode matches the view's mode, and composes the answers.
 * Descent stops below instances whose replacements all gave a definite answer. Provide is then a
 * dictionary lookup, returning null for unknown ids, for empty context ids, or before Initialize.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Extensions;

namespace Eldeza.CadViewEntities.DrawReplacement
{
    internal abstract class ProductInstanceDrawReplacement<TDraw, TDrawReplacement> : IProductInstanceDrawReplacement<TDraw>
        where TDrawReplacement : IDrawReplacement<TDraw>
    {
        /// <summary>
        /// Keyed by instance id. Add throws if the walk reaches the same id twice.
        /// </summary>
        private readonly Dictionary<InstanceId, Func<TDraw, TDraw>> _drawFuncs = new();
        private readonly IReadOnlyList<TDrawReplacement> _drawReplacements;
        /// <summary>
        /// Makes Initialize one-shot: later calls return early, after their null checks, even if
        /// their arguments differ.
        /// </summary>
        private bool _isInitialized;

        protected ProductInstanceDrawReplacement(IReadOnlyList<TDrawReplacement> drawReplacements)
        {
            Guard.ThrowIf.Argument.IsNull(drawReplacements);

            _drawReplacements = drawReplacements;
        }

        public void Initialize(IDataCacheEntry<IProductInstanceData> productInstanceData, IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceData);
            Guard.ThrowIf.Argument.IsNull(dwgViewData);

            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;

            // Each entry pairs an instance with the function inherited from its nearest ancestor
            // whose composed function was not null. The root inherits none.
            var initializationQueue = new Stack<(IDataCacheEntry<IProductInstanceData> instance, Func<TDraw, TDraw>? drawFunc)>();
            initializationQueue.Push((productInstanceData, null));

            while (initializationQueue.Any())
            {
                var (instance, drawFunc) = initializationQueue.Pop();
                var replacement = GetReplacement(dwgViewData, (instance, drawFunc), out var allReplacementsDefined);
                var (instanceEntry, func) = (instance, drawFunc);

                // A null function is stored too, and Provide returns null for it just as it does
                // for a missing id.
                _drawFuncs.Add(instanceEntry.Id, replacement);

                // Children are visited only when this instance's data is available and at least
                // one matching replacement answered NotSet. If no replacement matches the view's
                // mode, the flag stays true and the whole subtree is skipped.
                if (!instanceEntry.TryGetData(out var productInstance) || allReplacementsDefined)
                {
                    continue;
                }

                foreach (var nestedInstance in productInstance.NestedInstancesData)
                {
                    // Children inherit this instance's composed function, or, when that is null,
                    // the function this instance itself inherited.
                    initializationQueue.Push((nestedInstance, replacement ?? func));
                }
            }
        }

        public Func<TDraw, TDraw>? Provide(InstanceId graphicRepresentationCacheId)
        {
            if (graphicRepresentationCacheId.ContextId.IsEmpty())
            {
                return null;
            }

            var instanceId = graphicRepresentationCacheId.GetBottomInstanceId();

            return _drawFuncs.GetValueOrDefault(instanceId);
        }

        private Func<TDraw, TDraw>? GetReplacement(
            IDataCacheEntry<ISpaceDwgViewData> dwgViewDataCacheEntry,
            (IDataCacheEntry<IProductInstanceData> instance, Func<TDraw, TDraw>? drawFunc) productInstance,
            out bool allReplacementsDefined)
        {
            var replacements = new List<Func<TDraw, TDraw>>();
            allReplacementsDefined = true;

            var (instance, drawFunc) = productInstance;

            foreach (var drawReplacement in _drawReplacements)
            {
                // If the view data is unavailable, the default highlighting mode is used.
                var dwgView =
                    dwgViewDataCacheEntry.TryGetData(out var spaceDwgViewData)
                        ? spaceDwgViewData.HighlightingMode
                        : default;

                if (drawReplacement.HighlightingMode != dwgView)
                {
                    continue;
                }

                var result = drawReplacement.TryGetReplacement(instance, dwgViewDataCacheEntry, out var replacement);

                // Results other than these two, such as NoNeedReplacement, add nothing and leave
                // allReplacementsDefined unchanged.
                switch (result)
                {
                    case DrawReplacementResult.NeedReplacement:
                        Guard.ThrowIf.Variable.IsNull(replacement, "factory");

                        replacements.Add(replacement);
                        break;
                    case DrawReplacementResult.NotSet:
                        if (drawFunc != null)
                        {
                            // The inherited function stands in for this replacement, and is added
                            // once for each NotSet answer.
                            replacements.Add(drawFunc);
                        }

                        allReplacementsDefined = false;
                        break;
                }
            }

            // Example: replacement r1 answers NeedReplacement, then r2 answers NotSet with
            // inherited function p. The list is [r1, p], so the result is draw => p(r1(draw)). An
            // empty list gives null.
            return replacements.IsEmpty()
                ? null
                : worldDraw =>
                {
                    foreach (var r in replacements)
                    {
                        worldDraw = r(worldDraw);
                    }

                    return worldDraw;
                };
        }
    }
}
