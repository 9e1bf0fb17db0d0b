/*
 * Forwards path requests to an inner creator and logs around each call: a debug entry with the
 * formatted arguments before, and after it either a debug entry with the returned path and elapsed
 * milliseconds or a warning with the exception, which is then rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Logs each path request and the returned path, timing the inner call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProjectDwgFilePathCreator : IConcurrentProjectDwgFilePathCreator
    {
        private readonly IConcurrentProjectDwgFilePathCreator __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// Rejects a null inner creator or logger, so both fields are set in every wrapper that
        /// gets built.
        /// </summary>
        internal CallLoggerForConcurrentProjectDwgFilePathCreator(IConcurrentProjectDwgFilePathCreator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;

            __item0 = __value;
        }
        public string GetDwgDocumentFilePath(ViewId viewId, string dwgFileName)
        {
            var __methodName = "Eldeza.CadViewDocuments.ConcurrentProjectDwgFilePathCreator.GetDwgDocumentFilePath";
            var __args = new System.Text.StringBuilder();
            // Each argument is formatted through interpolation and followed by a space; a null
            // dwgFileName shows as nothing after the equals sign.
            __args.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            __args.Append($"string dwgFileName = {dwgFileName} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

            // ElapsedMilliseconds counts whole milliseconds, so a call faster than one millisecond
            // logs 0.
            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {

                // A null or empty file name is passed to the inner creator unchanged; this wrapper
                // adds no checks beyond the constructor's.
                var __result__ = __item0.GetDwgDocumentFilePath(viewId, dwgFileName);

                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __sw.ElapsedMilliseconds);

                return __result__;
            }
            catch (Exception __ex)
            {
                // The failure entry carries no elapsed time, only the method name and the
                // exception.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}
