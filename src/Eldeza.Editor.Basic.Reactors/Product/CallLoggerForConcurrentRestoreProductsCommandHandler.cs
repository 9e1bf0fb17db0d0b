/*
 * Logs calls to a restore-products handler whose output is an IFallibleCommandOutput wrapping
 * EmptyOutput. TryHandle logs the command, forwards it, and logs the bool it returns along with
 * the elapsed milliseconds. The fallible output object goes back to the caller untouched and is
 * not logged. If the wrapped call throws, a warning is logged and the exception is rethrown.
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
    internal sealed class CallLoggerForConcurrentRestoreProductsCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, RestoreProductsCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, RestoreProductsCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentRestoreProductsCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, RestoreProductsCommand>)__value;
        }

        /// <summary>
        /// The result has two layers: the bool returned here and the fallible output. A call that
        /// returns true but carries a failure inside output still appears in the log only as a
        /// successful return.
        /// </summary>
        public bool TryHandle(RestoreProductsCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentRestoreProductsCommandHandler.TryHandle";
            var sb = new StringBuilder();
            sb.Append($"{typeof(RestoreProductsCommand)} {nameof(input)} = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", fullyQualifiedMethodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The stopwatch is stopped right after the wrapped call, so the time spent writing
                // the return log is not included in the reported milliseconds.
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
