/*
 * Puts call logging around a concurrent repository handler for CompressAllGraphicsCommand, whose
 * output is EmptyOutput. The inner handler is supplied as an object and cast in the constructor.
 * TryHandle logs the call, delegates to the inner handler while timing it, and logs the result and
 * milliseconds; on an exception it logs a warning and rethrows.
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
internal sealed class CallLoggerForConcurrentCompressAllGraphicsCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, CompressAllGraphicsCommand>
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, CompressAllGraphicsCommand> __item1;
    /// <summary>
    /// Shared by every call; checked for null before being stored.
    /// </summary>
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentCompressAllGraphicsCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, CompressAllGraphicsCommand>)__value;
    }

    /// <summary>
    /// When false is returned the output may be null, as whatever the inner handler assigned is
    /// passed through.
    /// </summary>
    public bool TryHandle(CompressAllGraphicsCommand input, [MaybeNullWhen(false)] out EmptyOutput output)
    {
        var __MethodName = "Eldeza.Import.CommandHandlers.ConcurrentCompressAllGraphicsCommandHandler.TryHandle";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.Import.Commands.CompressAllGraphicsCommand input = {input} ");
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
            // A bare throw keeps the original stack trace; this path logs no elapsed time.
            throw;
        }
    }
}
