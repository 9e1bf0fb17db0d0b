using Eldeza.Interceptors;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc
{
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSetPropertyRangeValidValuesDataProvider : IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
    {
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataValueFieldId> __item0;
        private readonly IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField __item1;
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField __item2;
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetValueOperation,Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData,Eldeza.ModelsRepository.DataProvider.DataValueFieldId> __item3;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentSetPropertyRangeValidValuesDataProvider(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull((System.Object) logger, nameof (logger));
            _logger = logger;

            __item0 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataValueFieldId>) __value;
            __item1 = (IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField) __value;
            __item2 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField) __value;
            __item3 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetValueOperation,Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData,Eldeza.ModelsRepository.DataProvider.DataValueFieldId>) __value;
        }

        public Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData GetData(Eldeza.Collaboration.Core.Operations.SetValueOperation operation, Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            var __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentSetPropertyRangeValidValuesDataProvider.GetData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue = __item3.GetData(operation, readAccess);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        public Eldeza.ModelsRepository.DataProvider.DataValueFieldId FieldId {
            get{
                var __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentSetPropertyRangeValidValuesDataProvider.get_FieldId";
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __returnValue = __item0.FieldId;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
