namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider
{
    using System;
    using System.Text;
    using System.Diagnostics;
    using System.Collections.Generic;
    using Prisarix.Common.Logging;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.Collaboration.Core.Operations;
    
    [InterceptorProxyClassAttribute()]
    [DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentOperationDependenciesProvider : global::Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.IConcurrentOperationDependenciesProvider
    {
        private readonly global::Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.IConcurrentOperationDependenciesProvider __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="__value">An instance of the <see cref="global::Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.IConcurrentOperationDependenciesProvider"/> to log calls for.</param>
        internal CallLoggerForConcurrentOperationDependenciesProvider(global::Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.IConcurrentOperationDependenciesProvider __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<global::Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.IConcurrentOperationDependenciesProvider>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            this._logger = logger;
            this.__item0 = __value;
        }
        
        public global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> ProvideUsedObjects(global::Eldeza.Collaboration.Core.Operations.Operation operation)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.ConcurrentOperationDependenciesProvider.ProvideUsedObjects";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item0.ProvideUsedObjects(operation);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        public global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> ProvideModifiedObjects(global::Eldeza.Collaboration.Core.Operations.Operation operation)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.ConcurrentOperationDependenciesProvider.ProvideModifiedObjects";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item0.ProvideModifiedObjects(operation);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        public global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.ModelId> ProvideUsedModels(global::Eldeza.Collaboration.Core.Operations.Operation operation)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.ConcurrentOperationDependenciesProvider.ProvideUsedModels";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item0.ProvideUsedModels(operation);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        public global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.ModelId> ProvideModifiedModels(global::Eldeza.Collaboration.Core.Operations.Operation operation)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.ConcurrentOperationDependenciesProvider.ProvideModifiedModels";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item0.ProvideModifiedModels(operation);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        public global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.InstanceFieldId> ProvideModifiedFields(global::Eldeza.Collaboration.Core.Operations.Operation operation)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.ConcurrentOperationDependenciesProvider.ProvideModifiedFields";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item0.ProvideModifiedFields(operation);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
