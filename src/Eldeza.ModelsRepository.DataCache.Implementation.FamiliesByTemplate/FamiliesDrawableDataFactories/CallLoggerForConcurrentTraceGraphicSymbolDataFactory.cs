using Eldeza.DataCacheControllers;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

[InterceptorProxyClass]
internal sealed partial class CallLoggerForConcurrentTraceGraphicSymbolDataFactory
{}
