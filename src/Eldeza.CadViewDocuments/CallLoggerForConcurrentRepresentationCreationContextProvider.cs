/*
 * Forwards reads of the creation context to an inner provider and logs each read: a debug entry
 * before, and after it either a debug entry with the value and elapsed milliseconds or a warning
 * with the exception, which is then rethrown unchanged.
 */
using System;
using System.Collections.Concurrent;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Logs every read of the creation context with its value, so each property access produces two
    /// debug entries.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRepresentationCreationContextProvider : IConcurrentRepresentationCreationContextProvider
    {
        private readonly IConcurrentRepresentationCreationContextProvider __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// Both the inner provider and the logger must be non-null; the guards run before any field
        /// is assigned.
        /// </summary>
        internal CallLoggerForConcurrentRepresentationCreationContextProvider(IConcurrentRepresentationCreationContextProvider __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;

            __item0 = __value;
        }
        public RepresentationCreationContext Context
        {
            get
            {
                var __methodName = "Eldeza.CadViewDocuments.ConcurrentRepresentationCreationContextProvider.get_Context";
                var __args = new System.Text.StringBuilder();
                // Nothing is appended to the builder because the getter takes no arguments, so the
                // Arguments slot is always logged as an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

                var __sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {

                    // The context is read from the inner provider on every access and never cached
                    // here.
                    var __result__ = __item0.Context;

                    // The stopwatch is stopped before the log call, so logging time is not
                    // counted; a read under one millisecond logs 0.
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __sw.ElapsedMilliseconds);

                    return __result__;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }
    }
}
