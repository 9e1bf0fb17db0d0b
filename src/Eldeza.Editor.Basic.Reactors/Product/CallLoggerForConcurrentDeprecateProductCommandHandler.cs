/*
 * Adds call logging to a deprecate-product handler that reports a ProductDeprecateResult through
 * its out parameter. TryHandle logs the command at debug level, times the forwarded call, and logs
 * the bool result with the elapsed milliseconds. The ProductDeprecateResult itself passes through
 * unlogged. A thrown exception is logged as a warning and rethrown.
 */
namespace Eldeza.Editor.Basic.Reactors.Product
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using Prisarix.Common.Logging;
    using Eldeza.Interceptors;
    using Eldeza.Editor.Basic.Events.Product;
    using Eldeza.RepositoryCommands.Handlers.Base;

    /// <summary>
    /// DebuggerStepThrough makes stepping into TryHandle land in the wrapped handler rather than in
    /// this logging code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDeprecateProductCommandHandler : IConcurrentRepositoryCommandHandler<ProductDeprecateResult, DeprecateProductCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<ProductDeprecateResult, DeprecateProductCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentDeprecateProductCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<ProductDeprecateResult, DeprecateProductCommand>)__value;
        }

        public bool TryHandle(DeprecateProductCommand input, [MaybeNullWhen(false)] out ProductDeprecateResult output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentDeprecateProductCommandHandler.TryHandle";
            var sb = new StringBuilder();
            sb.Append($"{typeof(DeprecateProductCommand)} {nameof(input)} = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", fullyQualifiedMethodName, sb.ToString());
            // Timing starts only after the entry log, so the measured span is just the wrapped
            // handler's TryHandle.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", fullyQualifiedMethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The exception is passed as a template argument rather than as formatted text.
                // The bare throw then rethrows it with its original stack trace.
                this._logger.Warning("{MethodName} throws {@Exception}", fullyQualifiedMethodName, exception);
                throw;
            }
        }
    }
}
