/*
 * Logs each call to a handler for the create-leader-template command, which returns a ProductId.
 * TryHandle builds a text form of the command, logs it at debug level, and times only the
 * forwarded call. It then logs the bool result and the elapsed milliseconds. If the wrapped
 * handler throws, the exception is logged as a warning and rethrown, and no timing is reported.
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
    internal sealed class CallLoggerForConcurrentCreateLeaderTemplateCommandHandler : IConcurrentRepositoryCommandHandler<ProductId, CreateLeaderTemplateCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<ProductId, CreateLeaderTemplateCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentCreateLeaderTemplateCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<ProductId, CreateLeaderTemplateCommand>)__value;
        }

        public bool TryHandle(CreateLeaderTemplateCommand input, [MaybeNullWhen(false)] out ProductId output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentCreateLeaderTemplateCommandHandler.TryHandle";
            var sb = new StringBuilder();
            // This produces the full type name, then " input = ", then the command's ToString text
            // and a trailing space. A null input leaves nothing after the equals sign.
            sb.Append($"{typeof(CreateLeaderTemplateCommand)} {nameof(input)} = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", fullyQualifiedMethodName, sb.ToString());
            // The stopwatch starts after the entry log is written, so the reported time covers
            // only the wrapped handler's work.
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
