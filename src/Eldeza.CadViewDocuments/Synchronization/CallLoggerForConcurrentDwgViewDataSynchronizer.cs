/*
 * Forwards each call that ties views to objects or registers scene update controllers to one inner
 * synchronizer, logging around the call. Each of the five methods formats its arguments and writes
 * a debug entry. It then starts a stopwatch, calls the method of the same name on the inner
 * object, and logs the elapsed milliseconds. On an exception it logs a warning and rethrows
 * unchanged. The only state kept is the inner reference and the logger, so any call-order or
 * concurrency rules come from the inner synchronizer.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadViewEntities.SceneUpdating;
using Prisarix.Common.Logging;
using System;
using System.Collections.Concurrent;
using Eldeza.Container;

namespace Eldeza.CadViewDocuments.Synchronization
{
    /// <summary>
    /// Implements the one synchronizer interface by delegation. Every public method here is a
    /// logged pass-through with no behaviour of its own.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentDwgViewDataSynchronizer : IConcurrentDwgViewDataSynchronizer
    {
        /// <summary>
        /// A typed reference, so no cast is needed, and an argument of the wrong type cannot
        /// compile.
        /// </summary>
        private readonly IConcurrentDwgViewDataSynchronizer __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both arguments are checked before either field is set.
        /// </summary>
        internal CallLoggerForConcurrentDwgViewDataSynchronizer(IConcurrentDwgViewDataSynchronizer __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        /// <summary>
        /// For target t and view d the arguments read
        /// "Eldeza.ModelsRepository.DataProvider.InstanceId targetObjectId = t
        /// Eldeza.ModelsRepository.DataProvider.ViewId documentId = d ", each part ending in a
        /// space.
        /// </summary>
        public void AddViewForObject(Eldeza.ModelsRepository.DataProvider.InstanceId targetObjectId, Eldeza.ModelsRepository.DataProvider.ViewId documentId)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDwgViewDataSynchronizer.AddViewForObject";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(targetObjectId)} = {targetObjectId} ");
            methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(documentId)} = {documentId} ");
            // Formatting and this entry run outside the try. If an argument's ToString throws, the
            // call is never forwarded and no warning is logged.
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Arguments pass through unchanged. Any validation of the pair is left to the
                // inner synchronizer.
                __item0.AddViewForObject(targetObjectId, documentId);
                stopwatch.Stop();
                // On success only; the warning path carries no elapsed time.
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                    (methodName), (stopwatch.ElapsedMilliseconds));
            }
            catch (global::System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                // throw; keeps the inner exception and its stack trace intact for the caller.
                throw;
            }
        }
        /// <summary>
        /// Same sequence as AddViewForObject, with the same two arguments, forwarded to the inner
        /// RemoveViewForObject.
        /// </summary>
        public void RemoveViewForObject(Eldeza.ModelsRepository.DataProvider.InstanceId targetObjectId, Eldeza.ModelsRepository.DataProvider.ViewId documentId)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDwgViewDataSynchronizer.RemoveViewForObject";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(targetObjectId)} = {targetObjectId} ");
            methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(documentId)} = {documentId} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.RemoveViewForObject(targetObjectId, documentId);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                    (methodName), (stopwatch.ElapsedMilliseconds));
            }
            catch (global::System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                throw;
            }
        }
        /// <summary>
        /// Takes only the view id, so the logged argument string has a single part.
        /// </summary>
        public void RemoveViewForAllObjects(Eldeza.ModelsRepository.DataProvider.ViewId documentId)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDwgViewDataSynchronizer.RemoveViewForAllObjects";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(documentId)} = {documentId} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whatever the inner method removes for this view, the wrapper keeps no list of
                // its own to update.
                __item0.RemoveViewForAllObjects(documentId);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                    (methodName), (stopwatch.ElapsedMilliseconds));
            }
            catch (global::System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                throw;
            }
        }
        /// <summary>
        /// updateController is formatted with its ToString on the caller's thread before the inner
        /// object sees it. The logged text reflects the controller's state at that moment.
        /// </summary>
        public void AddSceneUpdateController(Eldeza.ModelsRepository.DataProvider.ViewId documentId, IConcurrentSceneUpdateController updateController)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDwgViewDataSynchronizer.AddSceneUpdateController";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(documentId)} = {documentId} ");
            methodArguments.Append($"Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController {nameof(updateController)} = {updateController} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The controller reference is passed on as given. The wrapper does not hold it.
                __item0.AddSceneUpdateController(documentId, updateController);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                    (methodName), (stopwatch.ElapsedMilliseconds));
            }
            catch (global::System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                throw;
            }
        }
        /// <summary>
        /// Logs only the view id. The controller being removed is not named in the entry.
        /// </summary>
        public void RemoveSceneUpdateController(Eldeza.ModelsRepository.DataProvider.ViewId documentId)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDwgViewDataSynchronizer.RemoveSceneUpdateController";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(documentId)} = {documentId} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Exceptions thrown here, for example for an unregistered view, are logged as a
                // warning and rethrown.
                __item0.RemoveSceneUpdateController(documentId);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                    (methodName), (stopwatch.ElapsedMilliseconds));
            }
            catch (global::System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                throw;
            }
        }
    }
}
