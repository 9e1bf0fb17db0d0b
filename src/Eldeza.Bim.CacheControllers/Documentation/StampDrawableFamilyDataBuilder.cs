/*
 * Builds drawable family data for stamps entirely through the generic predefined builder base,
 * fixed to IStamp and IStampData, with the stamp data cache access passed to the base.
 */
using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class StampDrawableFamilyDataBuilder(IConcurrentCacheAccess<IStampData> graphicDataCacheAccess) :
    SpecificPredefinedDrawableFamilyDataBuilder<IStamp, IStampData>(graphicDataCacheAccess);
