/*
 * Wraps one object that is both a table-in-stamp layout writer and disposable, and logs each
 * Enqueue and Dispose call as it forwards it. Every call first writes a Debug entry with the
 * method name and the rendered arguments. It then times the inner call with a Stopwatch and writes
 * a second Debug entry with the elapsed milliseconds when the call returns. If the inner call
 * throws, it writes a Warning with the exception and rethrows it. Both interface fields point at
 * the same instance, so Enqueue and Dispose reach one object.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
    using Eldeza.Editor.Basic.Events.Documentation;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.DataProvider;
    using Guard;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Text;
    
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTableInStampLayoutWriter
        : IDisposable,
        IConcurrentTableInStampLayoutWriter
    {
        internal CallLoggerForConcurrentTableInStampLayoutWriter(
            object __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The constructor takes an object so that one instance can be cast to both interfaces.
            // Both null checks run first; a value that lacks either interface then makes its cast
            // throw InvalidCastException during construction.
            __item0 = (IConcurrentTableInStampLayoutWriter)__value;
            __item1 = (IDisposable)__value;
        }
        
        private readonly IConcurrentTableInStampLayoutWriter __item0;
        private readonly IDisposable __item1;
        private readonly ILogger _logger;
        
        public void Enqueue(
            FamilyId tableId,
            TableInStampCutLayout layout)
        {
            var methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTableInStampLayoutWriter.Enqueue";
            var argumentsBuilder = new StringBuilder();
            // String interpolation renders each argument with its ToString, so the log shows that
            // text, and a null argument renders as empty text.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId tableId = {tableId} ");
            argumentsBuilder.Append($"Eldeza.Editor.Basic.Events.Documentation.TableInStampCutLayout layout = {layout} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item0.Enqueue(tableId, layout);
                stopwatch.Stop();
                // ElapsedMilliseconds holds whole milliseconds, so an inner call that takes 2.7 ms
                // is logged as 2. This entry is written only when the call returns normally.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original exception and its stack trace for the caller. A
                // failing call logs no elapsed time.
                throw;
            }
        }
        
        public void Dispose()
        {
            var methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTableInStampLayoutWriter.Dispose";
            var argumentsBuilder = new StringBuilder();
            // Dispose takes no arguments, so the builder stays empty and the Arguments placeholder
            // receives empty text.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Dispose goes through the IDisposable field, while Enqueue goes through the
                // writer field; both fields hold the same object.
                this.__item1.Dispose();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
