/*
 * Supplies drawable family data for the reference and attached documents register by closing the
 * generic SpecificPredefinedDrawableFamilyDataBuilder over the register type and its data type,
 * and it adds no members.
 */
using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

/// <summary>
/// The concurrent cache access for the register data is passed straight to the base constructor.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ReferenceAndAttachedDocumentsRegisterDrawableFamilyDataBuilder(
	IConcurrentCacheAccess<IReferenceAndAttachedDocumentsRegisterData> graphicDataCacheAccess)
    : SpecificPredefinedDrawableFamilyDataBuilder<
        IReferenceAndAttachedDocumentsRegister,
        IReferenceAndAttachedDocumentsRegisterData>(graphicDataCacheAccess);
