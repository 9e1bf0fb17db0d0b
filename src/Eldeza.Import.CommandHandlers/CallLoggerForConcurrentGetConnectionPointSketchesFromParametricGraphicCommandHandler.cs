/*
 * Wraps a concurrent handler for GetConnectionPointSketchesFromParametricGraphicCommand, whose
 * fallible output is a read-only list of strings, so every call is logged and timed. The
 * constructor takes the inner handler as an object and casts it. TryHandle logs the call with its
 * input, delegates, and logs the returned flag and duration, or logs a warning and rethrows when
 * the inner call throws.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Import.Commands;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGetConnectionPointSketchesFromParametricGraphicCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IReadOnlyList<string>>, GetConnectionPointSketchesFromParametricGraphicCommand>
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IReadOnlyList<string>>, GetConnectionPointSketchesFromParametricGraphicCommand> __item1;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentGetConnectionPointSketchesFromParametricGraphicCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IReadOnlyList<string>>, GetConnectionPointSketchesFromParametricGraphicCommand>)__value;
    }

    /// <summary>
    /// Returns exactly what the inner handler returns; the list in the output is neither inspected
    /// nor logged.
    /// </summary>
    public bool TryHandle(GetConnectionPointSketchesFromParametricGraphicCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<IReadOnlyList<string>> output)
    {
        var __MethodName = "Eldeza.Import.CommandHandlers.ConcurrentGetConnectionPointSketchesFromParametricGraphicCommandHandler.TryHandle";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.Import.Commands.GetConnectionPointSketchesFromParametricGraphicCommand input = {input} ");
        // The argument text is built before the logger is called, so the command is formatted on
        // every call regardless of the log level.
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item1.TryHandle(input, out output);
            __sw.Stop();
            // Stopped just before this entry, so the logged time excludes writing the entry.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __sw.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __MethodName, e);
            throw;
        }
    }
}
