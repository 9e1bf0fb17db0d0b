/*
 * Acts as the working drawings register counterpart of the other builders here:
 * SpecificPredefinedDrawableFamilyDataBuilder does the work for IWorkingDrawingsRegister, with the
 * injected cache access for IWorkingDrawingsRegisterData passed to it.
 */
using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class WorkingDrawingsRegisterDrawableFamilyDataBuilder(
	IConcurrentCacheAccess<IWorkingDrawingsRegisterData> graphicDataCacheAccess) :
	SpecificPredefinedDrawableFamilyDataBuilder<IWorkingDrawingsRegister, IWorkingDrawingsRegisterData>(
		graphicDataCacheAccess);
