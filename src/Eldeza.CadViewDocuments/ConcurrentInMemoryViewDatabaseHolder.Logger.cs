/*
 * Logs and times the calls exposed through four interfaces of one view-database holder object:
 * holding, releasing and dropping views, handling user documents created before attach and
 * destroyed after detach, releasing all held databases, and receiving data-cache change events.
 * Each method writes a Debug entry with the method name and an argument text, then forwards to the
 * wrapped object. It then writes a Debug entry with the elapsed milliseconds, and with the result
 * where there is one. An exception is logged at Warning and rethrown. Log entries carry the
 * holder's name, not this class's, so they read as if the holder wrote them.
 */
using System;
using System.Text;
using Eldeza.CadPlatform;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.Utils;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace  Eldeza.CadViewDocuments
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal  sealed class  CallLoggerForConcurrentInMemoryViewDatabaseHolder:global::Eldeza.CadViewDocuments.IConcurrentInMemoryViewDatabaseHolder, global::Eldeza.CadViewDocuments.IConcurrentInMemoryViewDatabaseReleaser, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
    {
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Takes the holder as object and casts it to each of the four interfaces. A value that
        /// lacks any of them fails with InvalidCastException here, after the null checks, so the
        /// wrapper can only be built around an object that implements all four.
        /// </summary>
        internal CallLoggerForConcurrentInMemoryViewDatabaseHolder(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (global::Eldeza.CadViewDocuments.IConcurrentInMemoryViewDatabaseHolder)__value;
            __item3 = (global::Eldeza.CadViewDocuments.IConcurrentInMemoryViewDatabaseReleaser)__value;
        }

        /// <summary>
        /// Fields __item0 to __item3 hold the same object, one per interface, so each forwarded
        /// call reaches that interface's implementation, including explicit ones.
        /// </summary>
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.CadViewDocuments.IConcurrentInMemoryViewDatabaseHolder __item2;
        private readonly global::Eldeza.CadViewDocuments.IConcurrentInMemoryViewDatabaseReleaser __item3;

        /// <summary>
        /// Implemented explicitly, so it is only reachable through the generic subscriber
        /// interface; it forwards to the same interface view held in __item1.
        /// </summary>
        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentInMemoryViewDatabaseHolder.OnRaise";
            StringBuilder __arguments = new StringBuilder();
            // Interpolation renders the pack through its ToString; a null pack gives an empty
            // value here rather than an exception.
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            // The stopwatch starts after the is-called entry is written, so the cost of that
            // logging is not part of the reported time.
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the time to obtain the returned Task is measured and logged, so work that
                // finishes later is not measured. An exception stored in the Task instead of
                // thrown from OnRaise never reaches the catch below, so it is not logged here.
                global::System.Threading.Tasks.Task __result = __item1.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                // Rethrown with a bare throw, which keeps the original stack trace; no elapsed
                // time is logged on failure.
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        public void HoldViewOpen(global::Eldeza.ModelsRepository.DataProvider.ViewId viewId)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentInMemoryViewDatabaseHolder.HoldViewOpen";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded through the holder interface in __item2; when it throws, the log shows
                // the is-called entry followed by a Warning instead of a return entry.
                __item2.HoldViewOpen(viewId);
                __stopwatch.Stop();
                // A void method, so the return entry carries only the elapsed milliseconds.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        public void ReleaseView(global::Eldeza.ModelsRepository.DataProvider.ViewId viewId)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentInMemoryViewDatabaseHolder.ReleaseView";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // ReleaseView goes through the same holder view as HoldViewOpen, so both log under
                // the same class name and can be paired by the view id in their argument text.
                __item2.ReleaseView(viewId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        public void DropUnheldViews()
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentInMemoryViewDatabaseHolder.DropUnheldViews";
            StringBuilder __arguments = new StringBuilder();
            // No parameters, so the builder stays empty and the is-called entry has an empty
            // argument text.
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item2.DropUnheldViews();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        public void HandleUserDocumentCreatedBeforeAttach(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, global::Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentInMemoryViewDatabaseHolder.HandleUserDocumentCreatedBeforeAttach";
            StringBuilder __arguments = new StringBuilder();
            // The environment is recorded as a fixed placeholder text rather than its value; only
            // the document cookie is rendered through ToString.
            __arguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            __arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item2.HandleUserDocumentCreatedBeforeAttach(cadEnvironment, document);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        public void HandleUserDocumentDestroyedAfterDetach(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, string fileName)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentInMemoryViewDatabaseHolder.HandleUserDocumentDestroyedAfterDetach";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            // A null file name is interpolated as an empty value, so it shows as nothing after the
            // equals sign rather than failing.
            __arguments.Append($"string fileName = {fileName} ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item2.HandleUserDocumentDestroyedAfterDetach(cadEnvironment, fileName);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }

        public void ReleaseAllHeldDatabases(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment)
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentInMemoryViewDatabaseHolder.ReleaseAllHeldDatabases";
            StringBuilder __arguments = new StringBuilder();
            // As above, the environment appears only as the placeholder text, so this entry holds
            // no argument values at all.
            __arguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Unlike the other holder calls, this one goes through the releaser view in
                // __item3, though it reaches the same object.
                __item3.ReleaseAllHeldDatabases(cadEnvironment);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }
    }
}
