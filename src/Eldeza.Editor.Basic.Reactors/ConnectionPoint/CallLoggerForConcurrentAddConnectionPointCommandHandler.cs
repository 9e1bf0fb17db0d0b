/*
 * Logging proxy for the add-connection-point handler, whose output carries a ProductInstanceId. It
 * takes the real handler as an object, logs the command text at debug level, then forwards
 * TryHandle. After the call it logs the returned flag with the elapsed milliseconds, or logs a
 * warning and rethrows if the handler throws. The handler's result is returned as is.
 */
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;


namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentAddConnectionPointCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, AddConnectionPointCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, AddConnectionPointCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentAddConnectionPointCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = (IConcurrentRepositoryCommandHandler)__value;
            // Casting to both interfaces in the constructor means a wrong wrapped type throws
            // InvalidCastException at creation time.
            __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, AddConnectionPointCommand>)__value;
        }

        public bool TryHandle(AddConnectionPointCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<ProductInstanceId> output)
        {
            // Names the wrapped handler's TryHandle so log lines point at the real handler rather
            // than the proxy.
            string methodName = "Eldeza.Editor.Basic.Reactors.ConnectionPoint.ConcurrentAddConnectionPointCommandHandler.TryHandle";
            StringBuilder methodArguments = new StringBuilder();
            // The command is rendered through string interpolation, so its text comes from the
            // command's own ToString.
            methodArguments.Append($"Eldeza.Editor.Basic.Events.ConnectionPoint.AddConnectionPointCommand {nameof(input)} = {input} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                bool returnValue = __item1.TryHandle(input, out output);

                stopwatch.Stop();
                // Only the boolean result is logged, not the output, so the produced instance id
                // does not appear in the log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (Exception exception)
            {
                // Logs the exception as a structured object before the bare throw rethrows it with
                // its original stack trace; no elapsed time is logged on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
