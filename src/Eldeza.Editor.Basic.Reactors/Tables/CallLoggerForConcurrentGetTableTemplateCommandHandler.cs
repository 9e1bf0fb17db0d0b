/*
 * Wraps the handler that answers a get-table-template command. Each TryHandle call is logged at
 * Debug with the command text before it is forwarded, then with the returned boolean and the whole
 * elapsed milliseconds after it. Exceptions from the inner handler are logged at Warning and
 * rethrown unchanged. The table template travels back only through the out parameter and is never
 * logged.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Editor.Basic.Events.Tables;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Tables;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGetTableTemplateCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<TableTemplate>, GetTableTemplateCommand>,
        IConcurrentRepositoryCommandHandler
{
    readonly IConcurrentRepositoryCommandHandler __item0;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<TableTemplate>, GetTableTemplateCommand>
        __item1;
    readonly ILogger _logger;

    /// <summary>
    /// The object must implement both handler interfaces; if it does not, a cast throws
    /// InvalidCastException during construction.
    /// </summary>
    internal CallLoggerForConcurrentGetTableTemplateCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<TableTemplate>, GetTableTemplateCommand>)__value;
    }

    public bool TryHandle(GetTableTemplateCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<TableTemplate> output)
    {
        // The logged name is the wrapped handler's full method name, not this proxy's name.
        var methodName = "Eldeza.Editor.Basic.Reactors.Tables.ConcurrentGetTableTemplateCommandHandler.TryHandle";
        var __stringBuilder = new StringBuilder();
        __stringBuilder.Append($"Eldeza.Editor.Basic.Events.Tables.GetTableTemplateCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, __stringBuilder.ToString());

        try
        {
            var startedAt = Stopwatch.StartNew();
            // The output is passed straight through; this proxy never reads or replaces it.
            var __result = __item1.TryHandle(input, out output);
            startedAt.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result,
                startedAt.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception exception)
        {
            // Only the method name and the exception are logged here; the argument text is not
            // repeated.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
