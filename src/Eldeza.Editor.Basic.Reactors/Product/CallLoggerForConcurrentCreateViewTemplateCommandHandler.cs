/*
 * Logs calls to a handler for the create-view-template command, whose output is a ProductId. Each
 * TryHandle records its argument and forwards the call to the wrapped object. It then records the
 * outcome and how long the wrapped call took. If the wrapped call throws, a warning is logged and
 * the same exception propagates to the caller.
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
    internal sealed class CallLoggerForConcurrentCreateViewTemplateCommandHandler : IConcurrentRepositoryCommandHandler<ProductId, CreateViewTemplateCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<ProductId, CreateViewTemplateCommand> __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// The logger is stored before the casts. If the object lacks either handler interface, the
        /// cast throws InvalidCastException and no wrapper is created.
        /// </summary>
        internal CallLoggerForConcurrentCreateViewTemplateCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<ProductId, CreateViewTemplateCommand>)__value;
        }

        public bool TryHandle(CreateViewTemplateCommand input, [MaybeNullWhen(false)] out ProductId output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentCreateViewTemplateCommandHandler.TryHandle";
            var sb = new StringBuilder();
            sb.Append($"{typeof(CreateViewTemplateCommand)} {nameof(input)} = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", fullyQualifiedMethodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the forwarded call sits inside the try. Failures while building the
                // argument text or writing the entry log are therefore not logged as warnings
                // here.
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
