/*
 * Logs and times the document-opening calls of an IConcurrentOpenDwgExecutor. One void call
 * activates, opens or creates a drawing for a view descriptor. Two Try calls report success as a
 * bool and hand back a document cookie through an out parameter. Each call logs a Debug entry with
 * its argument text before forwarding. After the call it logs a Debug entry with the elapsed
 * milliseconds, plus the bool result for the Try calls. Any exception is logged as a Warning and
 * then rethrown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace  Eldeza.CadViewDocuments
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal  sealed class  CallLoggerForConcurrentOpenDwgExecutor:global::Eldeza.CadViewDocuments.IConcurrentOpenDwgExecutor
    {
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Rejects a null executor or logger before storing anything, so every forwarded call has a
        /// target.
        /// </summary>
        internal CallLoggerForConcurrentOpenDwgExecutor(global::Eldeza.CadViewDocuments.IConcurrentOpenDwgExecutor __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        private readonly global::Eldeza.CadViewDocuments.IConcurrentOpenDwgExecutor __item0;

        public void ActivateOrOpenOrCreateDwg(global::Prisarix.CadInterop.Services.DocManager docManager, global::Eldeza.ModelsRepository.BasicData.ViewDwgDocumentDescriptor viewDwgDocumentDescriptor)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentOpenDwgExecutor.ActivateOrOpenOrCreateDwg";
            StringBuilder __arguments = new StringBuilder();
            // The document manager is logged as a fixed placeholder, so only the descriptor's
            // ToString text identifies the call in the log.
            __arguments.Append($"Prisarix.CadInterop.Services.DocManager docManager = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ViewDwgDocumentDescriptor viewDwgDocumentDescriptor = {viewDwgDocumentDescriptor} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // No result is returned, so a failure shows up only as the Warning entry from the
                // catch below.
                __item0.ActivateOrOpenOrCreateDwg(docManager, viewDwgDocumentDescriptor);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// MaybeNullWhen(false) is repeated on the out parameter so callers keep the same
        /// nullability: the cookie may be null when the method returns false.
        /// </summary>
        public bool TryActivateOrOpenOrCreateDwg(global::Prisarix.CadInterop.Services.DocManager docManager, global::Eldeza.ModelsRepository.BasicData.ViewDwgDocumentDescriptor viewDwgDocumentDescriptor, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentOpenDwgExecutor.TryActivateOrOpenOrCreateDwg";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Prisarix.CadInterop.Services.DocManager docManager = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ViewDwgDocumentDescriptor viewDwgDocumentDescriptor = {viewDwgDocumentDescriptor} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out parameter is assigned directly by the wrapped call; if that call throws,
                // the exception leaves this method and callers never read the out value.
                bool __result = __item0.TryActivateOrOpenOrCreateDwg(docManager, viewDwgDocumentDescriptor, out document);
                __stopwatch.Stop();
                // Only the bool is logged; the cookie handed back through the out parameter is not
                // written to the log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Same logging shape as TryActivateOrOpenOrCreateDwg, and its cookie is also left out of
        /// the return entry.
        /// </summary>
        public bool TryGetActiveOrOpenedDocument(global::Prisarix.CadInterop.Services.DocManager docManager, global::Eldeza.ModelsRepository.BasicData.ViewDwgDocumentDescriptor viewDwgDocumentDescriptor, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie cadDocumentCookie)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentOpenDwgExecutor.TryGetActiveOrOpenedDocument";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Prisarix.CadInterop.Services.DocManager docManager = RefLike type without ToString() method ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ViewDwgDocumentDescriptor viewDwgDocumentDescriptor = {viewDwgDocumentDescriptor} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // For example, a false result produces a return entry with ReturnValue false and
                // the elapsed time, and per the attribute the cookie may then be null.
                bool __result = __item0.TryGetActiveOrOpenedDocument(docManager, viewDwgDocumentDescriptor, out cadDocumentCookie);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                // Rethrown with a bare throw so the original stack trace survives; no elapsed time
                // is logged for a failed call.
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }
    }
}
