/*
 * Wraps an IEntityUpdater so that each ExecuteViewUpdate call is logged at debug level with its
 * arguments before it is forwarded, and logged again with the elapsed milliseconds when it
 * returns. If the call fails, a warning is logged before the exception is rethrown. The wrapped
 * updater and the logger arrive through the constructor and never change afterwards.
 */
using Eldeza.CadViewEntities;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Eldeza.CadViewDocuments
{
    [System.Diagnostics.DebuggerStepThrough]//Does not require debuging
    [InterceptorProxyClass()]//Generated class
    internal sealed class CallLoggerForEntityUpdater : Eldeza.CadViewEntities.IEntityUpdater
    {
        private readonly Eldeza.CadViewEntities.IEntityUpdater __item0;
        private readonly Prisarix.Common.Logging.ILogger  _logger;
        //Constructor.
        internal CallLoggerForEntityUpdater(Eldeza.CadViewEntities.IEntityUpdater __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked before any field is assigned, so later calls dereference
            // the fields directly.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = __value;
        }
        public void ExecuteViewUpdate(System.Func<Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadViewEntities.ObjectIdForUpdate>> entityIdsProvider, System.Action manuallyUpdateObjects, System.Threading.CancellationToken cancellationToken, System.Action<Eldeza.ModelsRepository.DataProvider.InstanceId>? onItemProcessed)
        {
            // Names the member as EntityUpdater.ExecuteViewUpdate, whatever concrete updater is
            // wrapped.
            string __m = $"Eldeza.CadViewDocuments.{nameof(EntityUpdater)}.{nameof(ExecuteViewUpdate)}";
            StringBuilder __argumentsData = new StringBuilder();
            __argumentsData.Append($"System.Func<Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadViewEntities.ObjectIdForUpdate>> entityIdsProvider = {entityIdsProvider} ");
            // Delegates and the cancellation token use their default ToString, so the log shows
            // their type names, not what they do or whether cancellation was requested.
            __argumentsData.Append($"System.Action manuallyUpdateObjects = {manuallyUpdateObjects} ");
            __argumentsData.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
            // A null callback interpolates as an empty string.
            __argumentsData.Append($"System.Action<Eldeza.ModelsRepository.DataProvider.InstanceId> onItemProcessed = {onItemProcessed} ");
            _logger.Debug("{MethodName} is called {Arguments}", __m, __argumentsData.ToString());
            System.Diagnostics.Stopwatch t = Stopwatch.StartNew();
            try
            {
                // The provider, update action and callback are passed through without being
                // invoked; only the wrapped updater decides when to call them and when to observe
                // the token.
                this.__item0.ExecuteViewUpdate(entityIdsProvider, manuallyUpdateObjects, cancellationToken, onItemProcessed);
                t.Stop();
                // There is no return value, so this entry carries only the method name and elapsed
                // time; on an exception no elapsed time is logged.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __m, t.ElapsedMilliseconds);
            }
            catch (System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __m, e);
                throw;
            }
        }
    }
}
