/*
 * Asks whether drawing a product instance needs replacing, given its cache entry and a view data
 * cache entry. The answer comes back as a DrawReplacementResult. A TDraw-wrapping delegate is
 * returned through an out parameter, and a highlighting mode is also exposed.
 */
using System;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.DrawReplacement;

public interface IDrawReplacement<TDraw>
{
	ElementHighlightingMode HighlightingMode { get; }
	/// <summary>
	/// The out delegate is nullable, so check it together with the returned result.
	/// </summary>
	DrawReplacementResult TryGetReplacement(
		IDataCacheEntry<IProductInstanceData> productInstanceData,
		IDataCacheEntry<IViewData> dwgViewDataCacheEntry,
		out Func<TDraw, TDraw>? drawReplacement);
}
