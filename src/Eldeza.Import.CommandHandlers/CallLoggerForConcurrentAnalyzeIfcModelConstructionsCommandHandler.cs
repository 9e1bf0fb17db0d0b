/*
 * Wraps a concurrent handler for AnalyzeIfcModelConstructionsCommand so each call is recorded in
 * the log without changing its result. Control passes from a debug entry that names the method and
 * input, through the timed inner TryHandle call, to a debug entry with the returned flag and
 * duration. An exception from the inner call is logged as a warning and rethrown.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAnalyzeIfcModelConstructionsCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IfcModelConstructionAnalysis>, AnalyzeIfcModelConstructionsCommand>
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IfcModelConstructionAnalysis>, AnalyzeIfcModelConstructionsCommand> __item1;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentAnalyzeIfcModelConstructionsCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IfcModelConstructionAnalysis>, AnalyzeIfcModelConstructionsCommand>)__value;
    }

    public bool TryHandle(AnalyzeIfcModelConstructionsCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<IfcModelConstructionAnalysis> output)
    {
        var __MethodName = "Eldeza.Import.CommandHandlers.ConcurrentAnalyzeIfcModelConstructionsCommandHandler.TryHandle";
        var __arguments = new StringBuilder();
        // Interpolation uses the command's ToString; a null input gives empty text after the
        // equals sign, and the text keeps a trailing space.
        __arguments.Append($"Eldeza.Import.Commands.AnalyzeIfcModelConstructionsCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());

        // Started after the call entry is written, so the time covers only the inner handler, not
        // the logging.
        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item1.TryHandle(input, out output);
            __sw.Stop();
            // Written only when the inner call returns normally; the flag is logged, not the
            // output.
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
