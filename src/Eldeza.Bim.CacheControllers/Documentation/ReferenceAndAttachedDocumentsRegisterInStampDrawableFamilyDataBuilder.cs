/*
 * Follows the same pattern as the plain register builder but for the in-stamp variant, with the
 * generic base parameterised by IReferenceAndAttachedDocumentsRegisterInStamp and its data type.
 */
using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

/// <summary>
/// Its lifetime comes from the InstancePerRequest attribute keyed to the project lifetime tag, and
/// the cache access is only forwarded.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ReferenceAndAttachedDocumentsRegisterInStampDrawableFamilyDataBuilder(
	IConcurrentCacheAccess<IReferenceAndAttachedDocumentsRegisterInStampData> graphicDataCacheAccess)
    : SpecificPredefinedDrawableFamilyDataBuilder<
        IReferenceAndAttachedDocumentsRegisterInStamp,
        IReferenceAndAttachedDocumentsRegisterInStampData>(graphicDataCacheAccess);
