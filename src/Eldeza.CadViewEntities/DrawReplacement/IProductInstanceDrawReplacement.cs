/*
 * Initialize takes a product instance entry and a space dwg view data entry. Provide returns a
 * delegate that maps one TDraw to another for a graphic representation cache id.
 */
using System;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.DrawReplacement;

public interface IProductInstanceDrawReplacement<TDraw>
{
	void Initialize(
		IDataCacheEntry<IProductInstanceData> productInstanceData,
		IDataCacheEntry<ISpaceDwgViewData> dwgViewData);
	
	Func<TDraw, TDraw> Provide(InstanceId graphicRepresentationCacheId);
}
