/*
 * Wraps a PlaceWorkingDrawingsRegisterInStampCommand handler so that each TryHandle call is logged
 * and timed. The constructor takes the wrapped handler as an Object and casts it to both the
 * generic and the non-generic handler interface, so an object lacking either one fails with
 * InvalidCastException. TryHandle logs the input at debug level and forwards it unchanged. It then
 * logs the boolean result with the elapsed milliseconds, or logs any exception as a warning and
 * rethrows it.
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
    internal sealed class CallLoggerForConcurrentPlaceWorkingDrawingsRegisterInStampCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, PlaceWorkingDrawingsRegisterInStampCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, PlaceWorkingDrawingsRegisterInStampCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentPlaceWorkingDrawingsRegisterInStampCommandHandler(Object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, PlaceWorkingDrawingsRegisterInStampCommand>)__value;
        }
        public bool TryHandle(PlaceWorkingDrawingsRegisterInStampCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
        {
            // The logged name is fixed text naming the wrapped handler class, not this proxy.
            const string __methodName__ = "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentPlaceWorkingDrawingsRegisterInStampCommandHandler.TryHandle";
            StringBuilder methodArgsAndResult = new StringBuilder();
            methodArgsAndResult.Append($"Eldeza.Editor.Basic.Events.Documentation.PlaceWorkingDrawingsRegisterInStampCommand input = {input} ");
            // Only the input's ToString text is logged; the output object never appears in any log
            // entry.
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, methodArgsAndResult.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The output is passed through from the wrapped handler untouched.
                Boolean __methodResult__ = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __methodResult__, stopwatch.ElapsedMilliseconds); ;
                return __methodResult__;
            }
            catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, exception);
                // On an exception the stopwatch is neither stopped nor reported, and the bare
                // throw keeps the original stack trace.
                throw;
            }
        }
    }
}
