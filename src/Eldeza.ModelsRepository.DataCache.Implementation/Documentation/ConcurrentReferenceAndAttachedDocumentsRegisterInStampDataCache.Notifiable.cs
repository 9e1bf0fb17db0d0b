using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;


namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InterceptorProxyClassAttribute(typeof(CallLoggerForConcurrentReferenceAndAttachedDocumentsRegisterInStampDataCache))]
internal sealed partial class ConcurrentReferenceAndAttachedDocumentsRegisterInStampDataCache :
                                                 NotifiableDataCache<IReferenceAndAttachedDocumentsRegisterInStampData>,
                                                 IConcurrentDataCacheInternal<IReferenceAndAttachedDocumentsRegisterInStampData>
{
}
