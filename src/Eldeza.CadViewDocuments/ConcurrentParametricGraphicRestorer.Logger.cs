/*
 * Logs and times two Restore overloads of an IConcurrentParametricGraphicRestorer, one taking a
 * CadController and one a GraphicController. Both also take a parametric graphic and an optional
 * variables dictionary, and both return a Guid. Each overload logs its argument text at Debug,
 * forwards the call, then logs the returned Guid with the elapsed milliseconds. On an exception it
 * logs a Warning and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace  Eldeza.CadViewDocuments
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal  sealed class  CallLoggerForConcurrentParametricGraphicRestorer:global::Eldeza.CadViewDocuments.IConcurrentParametricGraphicRestorer
    {
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both arguments are checked for null before either is stored, so a wrapper never exists
        /// without a restorer to forward to.
        /// </summary>
        internal CallLoggerForConcurrentParametricGraphicRestorer(global::Eldeza.CadViewDocuments.IConcurrentParametricGraphicRestorer __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        private readonly global::Eldeza.CadViewDocuments.IConcurrentParametricGraphicRestorer __item0;

        public global::System.Guid Restore(global::Eldeza.CadViewEntities.CadController cadController, global::Eldeza.ModelsRepository.BasicData.IParametricGraphic parametricGraphic, global::System.Collections.Generic.IReadOnlyDictionary<string, string>? variables)
        {
            // Both overloads log under the same method name, so their entries differ only in the
            // first argument line, which names CadController or GraphicController.
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentParametricGraphicRestorer.Restore";
            StringBuilder __arguments = new StringBuilder();
            // The controller is logged as a fixed placeholder; the graphic and the variables are
            // rendered through their ToString.
            __arguments.Append($"Eldeza.CadViewEntities.CadController cadController = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.IParametricGraphic parametricGraphic = {parametricGraphic} ");
            // variables may be null; interpolation then writes an empty value rather than
            // throwing, and the null is forwarded unchanged to the wrapped restorer.
            __arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<string, string> variables = {variables} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::System.Guid __result = __item0.Restore(cadController, parametricGraphic, variables);
                __stopwatch.Stop();
                // The Guid is logged as the return value; for example, a restore taking 12 ms logs
                // that Guid with ElapsedTime 12.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        public global::System.Guid Restore(global::Eldeza.CadViewEntities.GraphicController graphicController, global::Eldeza.ModelsRepository.BasicData.IParametricGraphic parametricGraphic, global::System.Collections.Generic.IReadOnlyDictionary<string, string>? variables)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentParametricGraphicRestorer.Restore";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.CadViewEntities.GraphicController graphicController = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.IParametricGraphic parametricGraphic = {parametricGraphic} ");
            __arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<string, string> variables = {variables} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded to the GraphicController overload of the wrapped restorer, since
                // overload resolution follows the parameter's static type.
                global::System.Guid __result = __item0.Restore(graphicController, parametricGraphic, variables);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                // As in the other overload, the exception is rethrown with a bare throw and no
                // elapsed time is logged.
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }
    }
}
