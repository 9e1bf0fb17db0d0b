using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Cloning
{
    [DebuggerStepThroughAttribute]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    public sealed class CallLoggerForConcurrentReadOnlyRepositoryPropertyDescriptionReferenceCloner : global::Eldeza.ModelsRepository.Cloning.IConcurrentDataPropertyReferenceCloner<global::Eldeza.ModelsRepository.Families.IReadOnlyRepositoryPropertyDescription>, global::Eldeza.ModelsRepository.Cloning.IConcurrentDataPropertyReferenceCloner
    {
        private readonly global::Eldeza.ModelsRepository.Cloning.IConcurrentDataPropertyReferenceCloner __item0;
        private readonly global::Eldeza.ModelsRepository.Cloning.IConcurrentDataPropertyReferenceCloner<global::Eldeza.ModelsRepository.Families.IReadOnlyRepositoryPropertyDescription> __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentReadOnlyRepositoryPropertyDescriptionReferenceCloner(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = (global::Eldeza.ModelsRepository.Cloning.IConcurrentDataPropertyReferenceCloner)__value;
            this.__item1 = (global::Eldeza.ModelsRepository.Cloning.IConcurrentDataPropertyReferenceCloner<global::Eldeza.ModelsRepository.Families.IReadOnlyRepositoryPropertyDescription>)__value;
        }
        
        public global::Eldeza.ModelsRepository.Objects.IRepositoryObject CloneObject(global::Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationOwner, global::Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject, global::Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession, global::Eldeza.Cloning.Data.CloningParameters cloningParameters)
        {
            string __method_name = "Eldeza.ModelsRepository.Cloning.ConcurrentReadOnlyRepositoryPropertyDescriptionReferenceCloner.CloneObject";
            global::System.Text.StringBuilder __method_details = new global::System.Text.StringBuilder();
            __method_details.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationOwner = {destinationOwner} ");
            __method_details.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
            __method_details.Append($"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
            __method_details.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __method_name, __method_details.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue = this.__item0.CloneObject(destinationOwner, sourceObject, cloningSession, cloningParameters);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
                throw;
            }
        }
    }
}
