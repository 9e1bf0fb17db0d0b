/*
 * Logs and times each TryHandle call for AddTransformedMeshesCommand around an inner concurrent
 * repository handler that does the actual work. The constructor receives the inner handler as a
 * plain object and casts it to the handler interfaces. TryHandle writes a debug entry with the
 * input and forwards the call. It then writes a debug entry with the returned flag and elapsed
 * milliseconds, or, if the inner call throws, a warning with the exception before rethrowing it.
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
internal sealed class CallLoggerForConcurrentAddTransformedMeshCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddTransformedMeshesCommand>
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    /// <summary>
    /// Typed view of the wrapped object; every TryHandle call goes here, and its output is handed
    /// back unchanged.
    /// </summary>
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddTransformedMeshesCommand> __item1;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentAddTransformedMeshCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // Each cast throws InvalidCastException if the object lacks that interface, so a mismatch
        // shows at construction rather than on the first call.
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddTransformedMeshesCommand>)__value;
    }

    public bool TryHandle(AddTransformedMeshesCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        var __MethodName = "Eldeza.Import.CommandHandlers.ConcurrentAddTransformedMeshCommandHandler.TryHandle";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.Import.Commands.AddTransformedMeshesCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());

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
            _logger.Warning("{MethodName} throws {@Exception}", __MethodName, e);
            throw;
        }
    }
}
