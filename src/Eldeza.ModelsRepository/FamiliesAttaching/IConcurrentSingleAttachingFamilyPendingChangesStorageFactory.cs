/*
 * Concurrent-marked factory that creates contexts, for one product instance, to attach or detach a
 * predefined family facade type. Both methods require TFamily to be a class that is both
 * single-family and predefined.
 */
using Eldeza.Interceptors.Enhancement.ConcurrentFoundation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.FamiliesAttaching;

[Concurrent]
public interface IConcurrentSingleAttachingFamilyPendingChangesStorageFactory
{
	public IAttachFamilyProcessingContext<TFamily> CreateAttachFamilyProcessing<TFamily>(
		ProductInstanceId productInstanceId)
		where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade;

	public IDetachFamilyProcessingContext<TFamily> CreateDetachFamilyProcessing<TFamily>(
		ProductInstanceId productInstanceId)
		where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade;
}
