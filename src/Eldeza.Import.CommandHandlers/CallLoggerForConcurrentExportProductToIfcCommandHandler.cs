/*
 * Adds call logging and timing to a concurrent handler of ExportProductToIfcCommand producing a
 * fallible IfcProjectDataTransferObject. The wrapped object comes in through the constructor and
 * is cast once. Each TryHandle logs its input at debug level and hands the command to the inner
 * handler. It then logs the returned flag with the milliseconds taken, or logs a thrown exception
 * as a warning and lets it propagate.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.IfcImport.Primitives;
using Eldeza.Import.Commands;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentExportProductToIfcCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IfcProjectDataTransferObject>, ExportProductToIfcCommand>
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IfcProjectDataTransferObject>, ExportProductToIfcCommand> __item1;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentExportProductToIfcCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IfcProjectDataTransferObject>, ExportProductToIfcCommand>)__value;
    }

    public bool TryHandle(ExportProductToIfcCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<IfcProjectDataTransferObject> output)
    {
        var __MethodName = "Eldeza.Import.CommandHandlers.ConcurrentExportProductToIfcCommandHandler.TryHandle";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.Import.Commands.ExportProductToIfcCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());

        // Measures only the delegated call; for example an inner call of 1.8 ms is logged as 1,
        // since ElapsedMilliseconds truncates to whole milliseconds.
        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item1.TryHandle(input, out output);
            __sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __sw.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception e)
        {
            // Catching Exception covers every failure type; the log entry is written before the
            // rethrow.
            _logger.Warning("{MethodName} throws {@Exception}", __MethodName, e);
            throw;
        }
    }
}
