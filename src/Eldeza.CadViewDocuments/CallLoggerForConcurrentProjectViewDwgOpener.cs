/*
 * Logs and times each call to an IConcurrentProjectViewDwgOpener and passes it on unchanged to the
 * instance held in __item0. TryOpenDatabase logs its arguments at Debug, forwards them, then logs
 * the bool result with elapsed whole milliseconds; on an exception it logs a Warning and rethrows.
 */
using System;
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.Interceptors;

namespace Eldeza.CadViewDocuments
{
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProjectViewDwgOpener : IConcurrentProjectViewDwgOpener
    {
        private readonly IConcurrentProjectViewDwgOpener __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// This constructor takes the interface directly, so no cast can fail here; Guard checks
        /// only the two arguments for null.
        /// </summary>
        internal CallLoggerForConcurrentProjectViewDwgOpener(IConcurrentProjectViewDwgOpener __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;

            __item0 = __value;
        }
        public bool TryOpenDatabase(DocManager docManager, ViewId viewId, string dwgFileName, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out TemporaryDatabase temporaryDatabase)
        {
            var __methodName = "Eldeza.CadViewDocuments.ConcurrentProjectViewDwgOpener.TryOpenDatabase";
            var __args = new System.Text.StringBuilder();
            // docManager is never formatted into the log and fixed text appears in its place, so
            // the log cannot show which DocManager was used.
            __args.Append($"Prisarix.CadInterop.Services.DocManager docManager = RefLike type without ToString() method ");
            __args.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            __args.Append($"string dwgFileName = {dwgFileName} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {

                // The opened temporaryDatabase reaches the caller only through the out argument
                // and is not logged; on false it may be null.
                var __result__ = __item0.TryOpenDatabase(docManager, viewId, dwgFileName, out temporaryDatabase);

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
