/*
 * Wraps a concurrent repository command handler so that each TryHandle call is logged at debug
 * level with its input before it runs, and with its boolean result and elapsed milliseconds after
 * it returns. An exception is logged as a warning and rethrown unchanged. The wrapper adds no
 * behavior of its own: the inner handler's result and out value pass straight through.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Import.Commands;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentUpdateProductsForIfcModelCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UpdateProductsFromIfcModelCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UpdateProductsFromIfcModelCommand> __item1;
    
    private readonly ILogger _logger;
    
    /// <summary>
    /// Both interface casts are applied to the same object, so a value that lacks either interface
    /// fails here with an InvalidCastException rather than at the first call; null is checked by
    /// the guard calls before the casts.
    /// </summary>
    internal CallLoggerForConcurrentUpdateProductsForIfcModelCommandHandler(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UpdateProductsFromIfcModelCommand>)__value;
    }
    
    public bool TryHandle(UpdateProductsFromIfcModelCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        var method_ = 
            "Eldeza.Import.CommandHandlers.ConcurrentUpdateProductsForIfcModelCommandHandler.TryHandle";
        var arguments_ = new StringBuilder();
        arguments_.Append($"Eldeza.Import.Commands.UpdateProductsFromIfcModelCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", method_, arguments_.ToString());
        var stopwatch_ = Stopwatch.StartNew();
        try
        {
            // The inner handler assigns output directly, and that value is not logged; only the
            // true or false result is.
            var result_ = __item1.TryHandle(input, out output);
            stopwatch_.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_, result_, stopwatch_.ElapsedMilliseconds);
            return result_;
        }
        catch (Exception exception_)
        {
            // The stopwatch is not read on this path, so no timing is logged for a failing call;
            // the bare throw keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", method_, exception_);
            throw;
        }
    }
}
