/*
 * Wraps another IConcurrentProgramRepositoriesImportHelper and forwards every call to it
 * unchanged, adding log entries around each call. Before the call it logs at Debug the method name
 * and its arguments. After a normal return it logs the result and the elapsed milliseconds. If the
 * wrapped call throws, it logs the exception as a Warning and rethrows it, so callers see the same
 * results and exceptions as without the wrapper.
 */
using System.Diagnostics;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.ProgramRepository 
{
    /// <summary>
    /// DebuggerStepThrough lets the debugger pass over these forwarding bodies when stepping into
    /// the wrapped helper's code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProgramRepositoriesImportHelper : IConcurrentProgramRepositoriesImportHelper
    {
        /// <summary>
        /// Receives every forwarded call; set once in the constructor and never replaced.
        /// </summary>
        private readonly IConcurrentProgramRepositoriesImportHelper __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Both dependencies are null-checked before any field is set, so a constructed wrapper
        /// always has a target and a logger.
        /// </summary>
        internal CallLoggerForConcurrentProgramRepositoriesImportHelper(IConcurrentProgramRepositoriesImportHelper __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }

        public bool TryImportProgramFamily(FamilyFacadeId facadeId, ICloningRepositoryAccess cloningAccess)
        {
            // The logged name is a fixed string naming ConcurrentProgramRepositoriesImportHelper,
            // not this class, so log entries read as calls on the wrapped helper.
            const string __methodName = "Eldeza.ServerUtils.ProgramRepository.ConcurrentProgramRepositoriesImportHelper.TryImportProgramFamily";

            // Arguments are rendered through string interpolation, so each appears as its ToString
            // text; the cloning access usually shows only its type name unless it overrides
            // ToString.
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyFacadeId facadeId = {facadeId} ");
            arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess cloningAccess = {cloningAccess} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());

            // The stopwatch starts after the "is called" entry is written, so the measured time
            // covers only the wrapped call.
            var __stopwatch = Stopwatch.StartNew();

            try
            {
                var __result = __item0.TryImportProgramFamily(facadeId, cloningAccess);
                // Stopped before logging so the time spent writing the log entry is not counted in
                // ElapsedTime.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // No elapsed time is logged on this path. The bare throw rethrows the same
                // exception with its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        public bool TryCreateProductFromTemplate(ModelId modelId, ICloningRepositoryAccess cloningAccess)
        {
            const string __methodName = "Eldeza.ServerUtils.ProgramRepository.ConcurrentProgramRepositoriesImportHelper.TryCreateProductFromTemplate";

            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} ");
            arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess cloningAccess = {cloningAccess} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();

            try
            {
                var __result = __item0.TryCreateProductFromTemplate(modelId, cloningAccess);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        public bool TryGetOrImportProgramProduct(ModelId modelId, ICloningRepositoryAccess cloningAccess, [MaybeNullWhen(false)] out IProduct product)
        {
            const string __methodName = "Eldeza.ServerUtils.ProgramRepository.ConcurrentProgramRepositoriesImportHelper.TryGetOrImportProgramProduct";

            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} ");
            arguments.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess cloningAccess = {cloningAccess} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();

            try
            {
                // The out product is passed straight through from the wrapped helper; only the
                // bool result is logged, not the product.
                var __result = __item0.TryGetOrImportProgramProduct(modelId, cloningAccess, out product);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
