/*
 * Binds the generic predefined drawable family data builder to table references placed in stamps.
 * Its only dependency, the concurrent cache access for ITableReferenceInStampData, is handed to
 * the base unchanged.
 */
using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableReferenceInStampDrawableFamilyDataBuilder(
	IConcurrentCacheAccess<ITableReferenceInStampData> graphicDataCacheAccess)
	: SpecificPredefinedDrawableFamilyDataBuilder<ITableReferenceInStamp, ITableReferenceInStampData>(
		graphicDataCacheAccess);
