/*
 * Resolves an instance's system through a chain of cache entries: the instance data, its
 * current-system entry, that entry's data, and then its system data. It returns a transform that
 * wraps the draw in a recolouring draw. A missing link or unavailable view data yields NotSet. A
 * system listed as excluded by the view's first IHighlightedSystems filter yields
 * NoNeedReplacement. Two sealed subclasses choose the wrapper type for viewport and world draws,
 * and carry the attributes the registrators scan for.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.DrawReplacement
{
    /// <summary>
    /// Recolours an instance with the highlight colour of its current system; applies only in
    /// by-system highlighting mode.
    /// </summary>
    internal abstract class SystemHighlightReplacement<TDraw> : IDrawReplacement<TDraw>
    {
        protected abstract TDraw NewSystemHighlightDraw(TDraw draw, Color highlightColor);

        /// <summary>
        /// ProductInstanceDrawReplacement skips this replacement unless the view's highlighting
        /// mode equals BySystem.
        /// </summary>
        public ElementHighlightingMode HighlightingMode => ElementHighlightingMode.BySystem;

        public DrawReplacementResult TryGetReplacement(IDataCacheEntry<IProductInstanceData> productInstanceData, IDataCacheEntry<IViewData> dwgViewDataCacheEntry, [MaybeNullWhen(false)] out Func<TDraw, TDraw> drawReplacement)
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceData);
            Guard.ThrowIf.Argument.IsNull(dwgViewDataCacheEntry);

            drawReplacement = null;

            if (!dwgViewDataCacheEntry.TryGetData(out var viewData) || !TryGetSystemFamily(productInstanceData, out var system))
            {
                return DrawReplacementResult.NotSet;
            }

            // Only the first IHighlightedSystems filter is consulted. Without one, nothing is
            // excluded and the system is highlighted.
            var highlightedSystems = viewData.FilteringFamilies.OfType<IHighlightedSystems>().FirstOrDefault();
            var excludedFromHighlightingSystems = highlightedSystems?.ExcludedFromHighlightingSystemsIds;
            var systemProductId = system.FamilyId.ModelId;

            // Exclusion compares model ids only: the system is excluded when any excluded id's
            // ModelId equals its FamilyId.ModelId.
            if (excludedFromHighlightingSystems is not null && excludedFromHighlightingSystems.Any(s => s.ModelId.Equals(systemProductId)))
            {
                return DrawReplacementResult.NoNeedReplacement;
            }

            // The colour is read once here, so the returned function keeps using this colour for
            // every draw it wraps.
            var highlightColor = system.HighlightColor;

            drawReplacement = draw => NewSystemHighlightDraw(draw, highlightColor);

            return DrawReplacementResult.NeedReplacement;
        }

        private static bool TryGetSystemFamily(
            IDataCacheEntry<IProductInstanceData> productInstanceDataCacheEntry,
            [MaybeNullWhen(false)] out ISystem system)
        {
            // Short-circuits at the first link that is null or has no data, leaving system null
            // and returning false.
            if (productInstanceDataCacheEntry.TryGetData(out var productInstanceData)
                && TryGetCurrentSystemData(productInstanceData, out var currentSystemData)
                && TryGetSystemData(currentSystemData, out var systemData))
            {
                system = systemData.System;
                return true;
            }

            system = null;
            return false;
        }

        private static bool TryGetCurrentSystemData(
            IProductInstanceData productInstanceData,
            [MaybeNullWhen(false)] out ICurrentSystemData currentSystem)
        {
            if (productInstanceData.CurrentSystem is null
                || productInstanceData.CurrentSystem.TryGetData(out var currentSystemData) == false)
            {
                currentSystem = null;
                return false;
            }

            currentSystem = currentSystemData;
            return true;
        }

        private static bool TryGetSystemData(
            ICurrentSystemData currentSystemData,
            [MaybeNullWhen(false)] out SystemData? system)
        {
            if (currentSystemData.CurrentSystem is null)
            {
                system = null;
                return false;
            }

            if (currentSystemData.CurrentSystem.TryGetData(out var systemData) == false)
            {
                system = null;
                return false;
            }

            system = systemData;
            return true;
        }
    }

    /// <summary>
    /// Picked up by ViewportDrawReplacementRegistrator through this attribute.
    /// </summary>
    [ViewportReplacement]
    internal sealed class SystemHighlightViewportDrawReplacement : SystemHighlightReplacement<IGiViewportDraw>, IViewportDrawReplacement
    {
        /// <summary>
        /// Wraps the viewport draw in ElementHighlightGiViewportDraw, which carries the system
        /// colour.
        /// </summary>
        protected override IGiViewportDraw NewSystemHighlightDraw(IGiViewportDraw draw, Color highlightColor)
        {
            Guard.ThrowIf.Argument.IsNull(draw);
            Guard.ThrowIf.Argument.IsNull(highlightColor);

            return new ElementHighlightGiViewportDraw(draw, highlightColor);
        }
    }

    /// <summary>
    /// Picked up by WorldDrawReplacementRegistrator through this attribute.
    /// </summary>
    [WorldDrawReplacement]
    internal sealed class SystemHighlightWorldDrawReplacement : SystemHighlightReplacement<IGiWorldDraw>, IWorldDrawReplacement
    {
        /// <summary>
        /// Wraps the world draw in ElementHighlightGiWorldDraw, which carries the system colour.
        /// </summary>
        protected override IGiWorldDraw NewSystemHighlightDraw(IGiWorldDraw draw, Color highlightColor)
        {
            Guard.ThrowIf.Argument.IsNull(draw);
            Guard.ThrowIf.Argument.IsNull(highlightColor);

            return new ElementHighlightGiWorldDraw(draw, highlightColor);
        }
    }
}
