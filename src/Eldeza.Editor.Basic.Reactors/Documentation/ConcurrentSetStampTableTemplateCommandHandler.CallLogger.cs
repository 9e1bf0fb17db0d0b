/*
 * Adds debug logging and timing around a SetStampTableTemplateCommand handler without changing its
 * behaviour. The constructor casts one wrapped object to both the generic and non-generic handler
 * interfaces, so both fields always refer to the same handler. TryHandle records the input, calls
 * the wrapped TryHandle, and logs its boolean result with the elapsed time. On an exception it
 * logs a warning carrying the exception and rethrows it, so callers see the original failure.
 */
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSetStampTableTemplateCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetStampTableTemplateCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetStampTableTemplateCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentSetStampTableTemplateCommandHandler(Object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetStampTableTemplateCommand>)__value;
        }
        public bool TryHandle(SetStampTableTemplateCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
        {
            const string __methodName__ = "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentSetStampTableTemplateCommandHandler.TryHandle";
            StringBuilder methodArgsAndResult = new StringBuilder();
            // A null input is rendered as empty text by the interpolation, so the entry shows
            // nothing after the equals sign.
            methodArgsAndResult.Append($"Eldeza.Editor.Basic.Events.Documentation.SetStampTableTemplateCommand input = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, methodArgsAndResult.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                Boolean __methodResult__ = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                // ElapsedMilliseconds is whole milliseconds, so a call shorter than one
                // millisecond is logged as 0.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __methodResult__, stopwatch.ElapsedMilliseconds); ;
                return __methodResult__;
            }
            catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, exception);
                // No result or duration is logged on this path; the exception alone is recorded
                // before it propagates unchanged.
                throw;
            }
        }
    }
}
