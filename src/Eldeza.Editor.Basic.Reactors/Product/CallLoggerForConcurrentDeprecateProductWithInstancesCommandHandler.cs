/*
 * Wraps a handler for the command that deprecates a product together with its instances, whose
 * output type is EmptyOutput. The constructor casts one object to both handler interfaces and
 * keeps the logger. Each TryHandle writes a debug line with the argument, forwards the call to the
 * generic interface, and writes a second debug line with the bool result and elapsed milliseconds.
 * Exceptions are logged at warning level and rethrown.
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

    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDeprecateProductWithInstancesCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, DeprecateProductWithInstancesCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, DeprecateProductWithInstancesCommand> __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// Passing an object that lacks either handler interface makes one of the casts throw
        /// InvalidCastException. The wrapper is then never built.
        /// </summary>
        internal CallLoggerForConcurrentDeprecateProductWithInstancesCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, DeprecateProductWithInstancesCommand>)__value;
        }

        public bool TryHandle(DeprecateProductWithInstancesCommand input, [MaybeNullWhen(false)] out EmptyOutput output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentDeprecateProductWithInstancesCommandHandler.TryHandle";
            var sb = new StringBuilder();
            // The argument text is the full type name, then " input = ", then the command's
            // ToString output, ending with a space. A null command contributes an empty string.
            sb.Append($"{typeof(DeprecateProductWithInstancesCommand)} {nameof(input)} = {input} ");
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
