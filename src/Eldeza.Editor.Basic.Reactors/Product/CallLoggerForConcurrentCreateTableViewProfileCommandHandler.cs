/*
 * Decorates a handler that creates a table view profile and returns a ProductId. The constructor
 * stores the logger and the wrapped object, which must implement both handler interfaces.
 * TryHandle logs the argument, forwards the call, and logs the bool result with its elapsed time.
 * A thrown exception is logged as a warning and passed on unchanged.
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
    using Eldeza.ModelsRepository.DataProvider;

    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentCreateTableViewProfileCommandHandler : IConcurrentRepositoryCommandHandler<ProductId, CreateTableViewProfileCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        /// <summary>
        /// Every TryHandle call is forwarded through this field, which holds the same object passed
        /// to the constructor.
        /// </summary>
        private readonly IConcurrentRepositoryCommandHandler<ProductId, CreateTableViewProfileCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentCreateTableViewProfileCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<ProductId, CreateTableViewProfileCommand>)__value;
        }

        public bool TryHandle(CreateTableViewProfileCommand input, [MaybeNullWhen(false)] out ProductId output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentCreateTableViewProfileCommandHandler.TryHandle";
            // The builder receives a single append. The argument text is built on every call,
            // before the logger is asked to write anything, whatever the log level.
            var sb = new StringBuilder();
            sb.Append($"{typeof(CreateTableViewProfileCommand)} {nameof(input)} = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", fullyQualifiedMethodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                // Only the bool result and the elapsed milliseconds are logged. The ProductId in
                // output is passed back without being recorded.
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
