#nullable enable
namespace Eldeza.Constructions.ProductInsertion
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.Products;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;
    /// <summary>
    /// Интерцептор для журналирования вызовов методов класса "ConcurrentConstructionBindingAfterConnectionToTraceHandler".
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentConstructionBindingAfterConnectionToTraceHandler : global::Eldeza.ServerUtils.Trace.ConnectToTraceHandler.IConcurrentConnectionToTraceHandler
    {
        /// <summary>
        /// Поле хранит экземпляр класса "ConcurrentConstructionBindingAfterConnectionToTraceHandler".
        /// </summary>
        private readonly global::Eldeza.ServerUtils.Trace.ConnectToTraceHandler.IConcurrentConnectionToTraceHandler __item0;
        /// <summary>
        /// Поле хранит ссылку на логгер.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="__value">Исходный объект.</param>
        /// <param name="logger">Логгер.</param>
        /// <exception cref="ArgumentNullException">__value или logger равны null.</exception>
        internal CallLoggerForConcurrentConstructionBindingAfterConnectionToTraceHandler(global::Eldeza.ServerUtils.Trace.ConnectToTraceHandler.IConcurrentConnectionToTraceHandler __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Метод журналирует вызов метода "Handle" в соответствии с установленным уровнем.
        /// </summary>
        /// <param name="writeAccess">Параметр "writeAccess" из вызова метода "Handle".</param>
        /// <param name="instanceThatConnectedId">Параметр "instanceThatConnectedId" из вызова метода "Handle".</param>
        /// <param name="victimId">Параметр "victimId" из вызова метода "Handle".</param>
        public void Handle(RepositoryWriteAccess writeAccess, ProductInstanceId instanceThatConnectedId, ProductInstanceId victimId)
        {
            string __method = "Eldeza.Constructions.ProductInsertion.ConcurrentConstructionBindingAfterConnectionToTraceHandler.Handle";
            StringBuilder __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId instanceThatConnectedId = {instanceThatConnectedId} ");
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId victimId = {victimId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __method, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.Handle(writeAccess, instanceThatConnectedId, victimId);
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method, __sw.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Интерцептор для журналирования вызовов методов класса "ConcurrentSameConstructionsPrecondition".
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentSameConstructionsPrecondition : global::Eldeza.ServerUtils.Trace.Merge.IConcurrentTraceMergePrecondition
    {
        /// <summary>
        /// Поле хранит экземпляр класса "ConcurrentSameConstructionsPrecondition".
        /// </summary>
        private readonly global::Eldeza.ServerUtils.Trace.Merge.IConcurrentTraceMergePrecondition __item0;
        /// <summary>
        /// Поле хранит ссылку на логгер.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="__value">Исходный объект.</param>
        /// <param name="logger">Логгер.</param>
        /// <exception cref="ArgumentNullException">__value или logger равны null.</exception>
        internal CallLoggerForConcurrentSameConstructionsPrecondition(global::Eldeza.ServerUtils.Trace.Merge.IConcurrentTraceMergePrecondition __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Метод журналирует вызов метода "Check" в соответствии с установленным уровнем.
        /// </summary>
        /// <param name="traceToStretch">Параметр "traceToStretch" из вызова метода "Check".</param>
        /// <param name="traceToRemove">Параметр "traceToRemove" из вызова метода "Check".</param>
        /// <returns>Значение, возвращаемое из вызова метода "Check".</returns>
        public bool Check(IReadOnlyProductInstance traceToStretch, IReadOnlyProductInstance traceToRemove)
        {
            string __method = "Eldeza.Constructions.ProductInsertion.ConcurrentSameConstructionsPrecondition.Check";
            StringBuilder __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToStretch = {traceToStretch} ");
            __sb.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToRemove = {traceToRemove} ");
            _logger.Debug("{MethodName} is called {Arguments}", __method, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool __result = __item0.Check(traceToStretch, traceToRemove);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method, __ex);
                throw;
            }
        }
    }
}
