/*
 * Logs and times each TryHandle call on a SetTableInStampLayoutsCommand handler that it wraps. The
 * wrapped object is passed as an Object and cast to the generic and non-generic handler
 * interfaces, so an object implementing only one of them fails with InvalidCastException.
 * TryHandle logs the input at debug level and delegates unchanged. It then logs the boolean result
 * and elapsed milliseconds; an exception is logged as a warning and rethrown.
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
    internal sealed class CallLoggerForConcurrentSetTableInStampLayoutsCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetTableInStampLayoutsCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetTableInStampLayoutsCommand> __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// Both casts target the same object, so the two fields always refer to one handler
        /// instance.
        /// </summary>
        internal CallLoggerForConcurrentSetTableInStampLayoutsCommandHandler(Object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetTableInStampLayoutsCommand>)__value;
        }
        public bool TryHandle(SetTableInStampLayoutsCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
        {
            const string __methodName__ = "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentSetTableInStampLayoutsCommandHandler.TryHandle";
            StringBuilder methodArgsAndResult = new StringBuilder();
            methodArgsAndResult.Append($"Eldeza.Editor.Basic.Events.Documentation.SetTableInStampLayoutsCommand input = {input} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, methodArgsAndResult.ToString());
            // The stopwatch starts after the first debug entry is written, so the logging cost is
            // excluded from the measurement.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                Boolean __methodResult__ = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                // Only the boolean result is logged; the IFallibleCommandOutput instance handed
                // back through output is not.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __methodResult__, stopwatch.ElapsedMilliseconds); ;
                return __methodResult__;
            }
            catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, exception);
                // The rethrow keeps the original stack trace, and the stopwatch is left running
                // because only the success path stops it.
                throw;
            }
        }
    }
}
