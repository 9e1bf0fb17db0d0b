/*
 * Wraps the three IFC external-process services in logging proxies. Each proxy forwards every call
 * to the wrapped instance. Before the call it logs the method name and the formatted arguments at
 * Debug level and starts a stopwatch. For the two GetData proxies, a continuation on the returned
 * task stops the stopwatch when the task finishes and logs the cancellation, the fault or the
 * result; an exception thrown before a task is returned is logged as Error and rethrown. The
 * SaveProducts proxy logs as soon as the call returns, so its timing covers only the synchronous
 * part of the call and the value it logs is the returned task.
 */
using Eldeza.Interceptors;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.IfcImport.ExternalProcess;
using JetBrains.Annotations;
using Eldeza.IfcImport.Primitives;
using Eldeza.Mesh;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.IfcImport.ExternalProcess
{
    [UsedImplicitly]
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForExtractIfcGeometryExternalProcess: IExtractIfcGeometryExternalProcess, IExtractIfcDataExternalProcess<TransformedGraphicView>
    {
        /// <summary>
        /// The wrapped instance arrives as object and is cast to both interfaces, so a value that
        /// lacks either interface throws InvalidCastException here, at construction, rather than on
        /// the first call.
        /// </summary>
        internal CallLoggerForExtractIfcGeometryExternalProcess([NotNull] object __value, [NotNull] ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IExtractIfcDataExternalProcess<TransformedGraphicView>) __value;
            __item1 = (IExtractIfcGeometryExternalProcess) __value;
        }

        public Task<TransformedGraphicView> GetData(CancellationToken token)
        {
            // The stopwatch is stopped inside the continuation, so the logged time runs from the
            // start of the call to the completion of the task, including all awaited work.
            // ExecuteSynchronously lets the logging run on the thread that completes the task
            // where the scheduler allows it.
            void SubscribeOnEndOfTask(Task<global::Eldeza.Mesh.TransformedGraphicView> task, string methodName, Stopwatch stopwatch)
            {
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();

                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                        return;
                    }

                    if (completedTask.IsFaulted)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                        return;
                    }

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, completedTask.Result, stopwatch.ElapsedMilliseconds);
                }, TaskContinuationOptions.ExecuteSynchronously);
            }

            // This fixed string names the wrapped class's method, not the proxy's, so log entries
            // point at the real implementation.
            var methodName___ = "Eldeza.IfcImport.ExternalProcess.ExtractIfcGeometryExternalProcess.GetData";

            var logString__ = new StringBuilder();
            // Each argument is appended as a "type name = value " pair and rendered through string
            // interpolation, so the log shows whatever the argument's ToString produces.
            logString__.Append($"System.Threading.CancellationToken token = {token} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName___, logString__.ToString());

            // The stopwatch starts after the argument logging, so the time spent formatting and
            // writing that entry is not counted.
            var stopwatch__ = Stopwatch.StartNew();

            try
            {
                var result__ = __item0.GetData(token);

                // A null task gets no continuation and is handed back as it is, so the error entry
                // below is the only trace left of that call.
                if (result__ != null)
                {
                    SubscribeOnEndOfTask(result__, methodName___, stopwatch__);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName___);
                }

                return result__;
            }
            catch (Exception exception__)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodName___, exception__);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Every forwarded GetData call goes through this reference.
        /// </summary>
        private readonly global::Eldeza.IfcImport.ExternalProcess.IExtractIfcDataExternalProcess<TransformedGraphicView> __item0;

        private readonly global::Eldeza.IfcImport.ExternalProcess.IExtractIfcGeometryExternalProcess __item1;

        private readonly ILogger _logger;
    }
}

namespace Eldeza.IfcImport.ExternalProcess
{
    [UsedImplicitly]
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForExtractIfcProductExternalProcess: IExtractIfcProductExternalProcess, IExtractIfcDataExternalProcess<Eldeza.IfcImport.Primitives.IfcProjectDataTransferObject>
    {
        /// <summary>
        /// This proxy works the same way as the geometry proxy. The only difference is that the
        /// continuation lives in a private method, not in a local function.
        /// </summary>
        internal CallLoggerForExtractIfcProductExternalProcess([NotNull] object __value, [NotNull] ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IExtractIfcDataExternalProcess<Eldeza.IfcImport.Primitives.IfcProjectDataTransferObject>) __value;
            __item1 = (IExtractIfcProductExternalProcess) __value;
        }

        public Task<Eldeza.IfcImport.Primitives.IfcProjectDataTransferObject> GetData(CancellationToken token)
        {
            var methodName___ = "Eldeza.IfcImport.ExternalProcess.ExtractIfcProductExternalProcess.GetData";

            var logString__ = new StringBuilder();
            logString__.Append($"System.Threading.CancellationToken token = {token} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName___, logString__.ToString());

            var stopwatch__ = Stopwatch.StartNew();

            try
            {
                var result__ = __item0.GetData(token);
                if (result__ != null)
                {
                    SubscribeOnEndOfTask(result__, methodName___, stopwatch__);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName___);
                }

                return result__;
            }
            catch (Exception exception__)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodName___, exception__);
                throw;
            }
        }

        /// <summary>
        /// The continuation stops the stopwatch when the task completes, then logs the task as
        /// canceled, as faulted (at Warning level) or with its result, in that order, so that
        /// Result is read only from a task that completed successfully.
        /// </summary>
        private void SubscribeOnEndOfTask(Task<global::Eldeza.IfcImport.Primitives.IfcProjectDataTransferObject> task, string methodName, Stopwatch stopwatch)
        {
            task.ContinueWith(completedTask =>
            {
                stopwatch.Stop();

                if (completedTask.IsCanceled)
                {
                    _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    return;
                }

                if (completedTask.IsFaulted)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                    return;
                }

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, completedTask.Result, stopwatch.ElapsedMilliseconds);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        private readonly global::Eldeza.IfcImport.ExternalProcess.IExtractIfcDataExternalProcess<global::Eldeza.IfcImport.Primitives.IfcProjectDataTransferObject> __item0;

        private readonly global::Eldeza.IfcImport.ExternalProcess.IExtractIfcProductExternalProcess __item1;

        private readonly ILogger _logger;
    }
}

namespace Eldeza.IfcImport.ExternalProcess
{
    [UsedImplicitly]
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForIfcExternalProcessProductExporter: IIfcExternalProcessProductExporter
    {
        /// <summary>
        /// The wrapped value is already typed as the interface, so no cast is needed and a wrong
        /// type is rejected at compile time.
        /// </summary>
        internal CallLoggerForIfcExternalProcessProductExporter([NotNull] global::Eldeza.IfcImport.ExternalProcess.IIfcExternalProcessProductExporter __value, [NotNull] ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Task<bool> SaveProducts(Eldeza.IfcImport.Primitives.IfcProjectDataTransferObject ifcProjectDto, CancellationToken token)
        {
            var methodName___ = "Eldeza.IfcImport.ExternalProcess.IfcExternalProcessProductExporter.SaveProducts";

            var logString__ = new StringBuilder();
            // A null DTO renders as an empty string through interpolation. A non-null DTO is
            // logged through its ToString.
            logString__.Append($"Eldeza.IfcImport.Primitives.IfcProjectDataTransferObject ifcProjectDto = {ifcProjectDto} ");
            logString__.Append($"System.Threading.CancellationToken token = {token} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName___, logString__.ToString());

            var stopwatch__ = Stopwatch.StartNew();

            try
            {
                var result__ = __item0.SaveProducts(ifcProjectDto, token);
                // The stopwatch stops as soon as SaveProducts hands back its Task<bool>, before
                // the save finishes. The time and return value logged on the next line therefore
                // describe the task, not the outcome of the save.
                stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___, result__, stopwatch__.ElapsedMilliseconds);
                return result__;
            }
            catch (Exception exception__)
            {
                // Only exceptions thrown synchronously by SaveProducts reach this handler, and
                // they are logged at Warning level. Faults inside the returned task are not logged
                // by this proxy.
                _logger.Warning("{MethodName} throws {@Exception}", methodName___, exception__);
                throw;
            }
        }

        private readonly global::Eldeza.IfcImport.ExternalProcess.IIfcExternalProcessProductExporter __item0;

        private readonly ILogger _logger;
    }
}
