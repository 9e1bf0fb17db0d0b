/*
 * Adds call logging around a handler that creates an IFC mapping profile and yields a ProductId.
 * Each TryHandle logs the argument text, forwards the call to the wrapped handler, then logs the
 * bool result with the time the inner call took. A thrown exception is logged as a warning and
 * rethrown unchanged. The ProductId reaches the caller only through the out parameter and is never
 * written to the log.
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
    internal sealed class CallLoggerForConcurrentCreateIfcMappingProfileCommandHandler : IConcurrentRepositoryCommandHandler<ProductId, CreateIfcMappingProfileCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<ProductId, CreateIfcMappingProfileCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentCreateIfcMappingProfileCommandHandler(object __value, ILogger logger)
        {
            // The null checks come before the casts because casting a null object to an interface
            // does not fail. Without them, a null handler would only surface on the first
            // TryHandle.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<ProductId, CreateIfcMappingProfileCommand>)__value;
        }

        public bool TryHandle(CreateIfcMappingProfileCommand input, [MaybeNullWhen(false)] out ProductId output)
        {
            // Log lines identify the call by this fixed string, which names the wrapped handler's
            // method rather than this wrapper. Because it is a literal, it stays the same if
            // either class is renamed.
            const string fullyQualifiedMethodName = "Eldeza.Editor.Basic.Reactors.Product.ConcurrentCreateIfcMappingProfileCommandHandler.TryHandle";
            var sb = new StringBuilder();
            sb.Append($"{typeof(CreateIfcMappingProfileCommand)} {nameof(input)} = {input} ");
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
