/*
 * Records in the log each TryHandle call of a concurrent CreateProductFromIfcModelCommand handler,
 * whose fallible output carries an ImportedIfcProjectId. The constructor checks both arguments for
 * null and casts the supplied object to the handler interfaces. TryHandle writes the input,
 * forwards to the inner handler under a stopwatch, and writes the returned flag and elapsed
 * milliseconds. An exception is logged as a warning and rethrown unchanged.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Import.Commands;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCreateProductForIfcModelCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ImportedIfcProjectId>, CreateProductFromIfcModelCommand>
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ImportedIfcProjectId>, CreateProductFromIfcModelCommand> __item1;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentCreateProductForIfcModelCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ImportedIfcProjectId>, CreateProductFromIfcModelCommand>)__value;
    }

    public bool TryHandle(CreateProductFromIfcModelCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<ImportedIfcProjectId> output)
    {
        // Fixed text used as the method name in all three log entries; it is not derived from this
        // type's name.
        var __MethodName = "Eldeza.Import.CommandHandlers.ConcurrentCreateProductForIfcModelCommandHandler.TryHandle";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.Import.Commands.CreateProductFromIfcModelCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            // The out parameter is filled by the inner handler itself, so output reaches the
            // caller exactly as produced.
            var __result = __item1.TryHandle(input, out output);
            __sw.Stop();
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
