/*
 * Adds entry, exit and failure logging around a handler that answers GetTraceProductsCommand with
 * a ConstantList of TraceProductDescription. One object, given to the constructor as a plain
 * object, is cast to the non-generic and the generic handler interface. TryHandle logs the input,
 * times the wrapped TryHandle with a stopwatch, and logs the returned bool with the elapsed
 * milliseconds. If the inner call throws, the wrapper logs a warning and rethrows. The list
 * returned through output is passed to the caller as is.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Pipe.Reactors;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGetTraceProductsCommandHandler :
    Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.TraceProductDescription>,
        Eldeza.Editor.Pipe.Events.GetTraceProductsCommand>
{
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.TraceProductDescription>,
        Eldeza.Editor.Pipe.Events.GetTraceProductsCommand> __item1;

    internal CallLoggerForConcurrentGetTraceProductsCommandHandler(
        object __value,
        Prisarix.Common.Logging.ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // This cast and the next use the same instance, so __item0 and __item1 always refer to one
        // object.
        __item0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
        __item1 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.TraceProductDescription>, Eldeza.Editor.Pipe.Events.GetTraceProductsCommand>) __value;
    }

    private readonly Prisarix.Common.Logging.ILogger _logger;
    public bool TryHandle(Eldeza.Editor.Pipe.Events.GetTraceProductsCommand input,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.TraceProductDescription> output) {
        var __methodName =
            "Eldeza.Editor.Pipe.Reactors.ConcurrentGetTraceProductsCommandHandler.TryHandle";
        // The arguments string holds only the single input, formatted with a type-name prefix so
        // that log readers can see which command was passed.
        var sb = new System.Text.StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Pipe.Events.GetTraceProductsCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, sb.ToString());
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try {
            // Only this call does real work; the result and the list in output are returned
            // without any change.
            bool result = __item1.TryHandle(input, out output);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result,
                sw.ElapsedMilliseconds);
            // The exit entry logs only the bool, not the list, so list contents never reach the
            // log from here.
            return result;
        }
        catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            // No elapsed time is recorded on the exception path, because only the success path
            // calls Stop and logs the time.
            throw;
        }
    }
}
