/*
 * Puts call logging in front of a create-product handler that returns a ProductId through its out
 * parameter. The single object passed to the constructor is kept under both handler interfaces,
 * and every TryHandle goes to the generic one. Around that call the wrapper writes a debug line
 * with the argument, then a debug line with the result and elapsed time. If the call throws, it
 * writes a warning instead.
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
    public sealed class CallLoggerForConcurrentCreateProductCommandHandler : IConcurrentRepositoryCommandHandler<ProductId, CreateProductCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<ProductId, CreateProductCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentCreateProductCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<ProductId, CreateProductCommand>)__value;
        }

        public bool TryHandle(CreateProductCommand input, [MaybeNullWhen(false)] out ProductId output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentCreateProductCommandHandler.TryHandle";
            var sb = new StringBuilder();
            sb.Append($"{typeof(CreateProductCommand)} {nameof(input)} = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", fullyQualifiedMethodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                // ElapsedMilliseconds is truncated to whole milliseconds. For example, a call
                // taking 0.8 ms is logged as 0 and one taking 12.9 ms as 12.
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
