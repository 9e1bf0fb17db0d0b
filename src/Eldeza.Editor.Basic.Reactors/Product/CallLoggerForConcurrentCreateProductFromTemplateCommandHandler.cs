/*
 * Wraps a handler for the create-product-from-template command, whose output type is EmptyOutput.
 * Each TryHandle call logs the command's text at debug level before forwarding it to the wrapped
 * handler. The result is returned as is, after a second debug line gives the bool outcome and
 * elapsed milliseconds. Exceptions from the wrapped handler are logged as warnings and rethrown.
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
    /// The class implements both the generic and the non-generic handler interface, so it can be
    /// used through either one, just as the wrapped object can.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentCreateProductFromTemplateCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, CreateProductFromTemplateCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, CreateProductFromTemplateCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentCreateProductFromTemplateCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, CreateProductFromTemplateCommand>)__value;
        }

        public bool TryHandle(CreateProductFromTemplateCommand input, [MaybeNullWhen(false)] out EmptyOutput output)
        {
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentCreateProductFromTemplateCommandHandler.TryHandle";
            var sb = new StringBuilder();
            sb.Append($"{typeof(CreateProductFromTemplateCommand)} {nameof(input)} = {input} ");
            // The entry line is written before the wrapped call starts, so a call that never
            // returns still leaves a trace in the log.
            this._logger.Debug("{MethodName} is called {Arguments}", fullyQualifiedMethodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapped handler writes output directly. When it returns false, the
                // MaybeNullWhen(false) annotation tells callers the output may be null.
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
