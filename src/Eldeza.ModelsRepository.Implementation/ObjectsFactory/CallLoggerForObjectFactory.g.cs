using System;
using System.Text;
using System.Diagnostics;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository.Implementation.ObjectsFactory
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForObjectFactory : IObjectFactory
    {
        private readonly IObjectFactory __item0;
        private readonly ILogger _logger;

        internal CallLoggerForObjectFactory(IObjectFactory __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public T NewObject<T>(IRepositoryConnectionDataAccess connection, ModelId modelId, IReadOnlyRepositoryObject? cloneFrom) where T : class, IRepositoryObject
        {
            const string __methodName = "Eldeza.ModelsRepository.Implementation.ObjectsFactory.ObjectFactory.NewObject";
            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess connection = {connection} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} ");
            __arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject? cloneFrom = {cloneFrom} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.NewObject<T>(connection, modelId, cloneFrom);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __sw.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        public IRepositoryObject CreateObjectInstance(IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor, InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.Implementation.ObjectsFactory.ObjectFactory.CreateObjectInstance";
            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess connection = {connection} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.IDataDescriptor dataDescriptor = {dataDescriptor} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.CreateObjectInstance(connection, dataDescriptor, id);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __sw.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        public T NewObjectWithTargetId<T>(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId) where T : class, IRepositoryObject
        {
            const string __methodName = "Eldeza.ModelsRepository.Implementation.ObjectsFactory.ObjectFactory.NewObjectWithTargetId";
            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryConnectionDataAccess connection = {connection} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.RepositoryObjectId targetId = {targetId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.NewObjectWithTargetId<T>(connection, targetId);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __sw.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

    }
}
