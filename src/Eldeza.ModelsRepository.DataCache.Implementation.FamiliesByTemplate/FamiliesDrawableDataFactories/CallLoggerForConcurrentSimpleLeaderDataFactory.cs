using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

[InterceptorProxyClass]
internal sealed partial class CallLoggerForConcurrentSimpleLeaderDataFactory
{}
