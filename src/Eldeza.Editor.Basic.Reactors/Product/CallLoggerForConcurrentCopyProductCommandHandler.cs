/*
 * Wraps a copy-product command handler so that each TryHandle call is logged at debug level when
 * it starts and again when it returns, with the elapsed milliseconds, and at warning level if it
 * throws. The constructor takes one object and casts it to both handler interfaces. TryHandle
 * forwards to the generic one and hands its bool result and out value back unchanged. Exceptions
 * are logged and rethrown, so callers get the same outcome as calling the wrapped handler
 * directly.
 */
namespace Eldeza.Editor.Basic.Reactors.Product
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using Prisarix.Common.Logging;
    using Eldeza.Interceptors;
    using Eldeza.Editor.Basic.Events.Product;
    using Eldeza.RepositoryCommands.Base;
    using Eldeza.RepositoryCommands.Handlers.Base;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step past this wrapper and straight into the wrapped
    /// handler.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentCopyProductCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, CopyProductCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, CopyProductCommand> __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// The class is public but this constructor is internal, so only code with internal access
        /// to this assembly can build the wrapper. Each cast throws InvalidCastException unless the
        /// object implements both handler interfaces.
        /// </summary>
        internal CallLoggerForConcurrentCopyProductCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, CopyProductCommand>)__value;
        }

        public bool TryHandle(CopyProductCommand input, [MaybeNullWhen(false)] out EmptyOutput output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentCopyProductCommandHandler.TryHandle";
            var sb = new StringBuilder();
            sb.Append($"{typeof(CopyProductCommand)} {nameof(input)} = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", fullyQualifiedMethodName, sb.ToString());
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
                this._logger.Warning("{MethodName} throws {@Exception}", fullyQualifiedMethodName, exception);
                throw;
            }
        }
    }
}
