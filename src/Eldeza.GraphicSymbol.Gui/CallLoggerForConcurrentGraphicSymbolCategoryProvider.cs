/*
 * Wraps one object that is both a graphic symbol category provider and a timer-published event
 * subscriber, and logs every call made through it. The constructor casts the single wrapped object
 * to each interface it forwards to: OnRaise goes to the generic subscriber view and TryProvide to
 * the provider view. Each method logs a debug entry with its arguments and times the inner call
 * with a stopwatch. It then logs the result with the elapsed milliseconds, or, on an exception,
 * logs a warning and rethrows it unchanged.
 */
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using System.Diagnostics.CodeAnalysis;
using Eldeza.GraphicSymbol.EventArgs;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;

namespace Eldeza.GraphicSymbol.Gui
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentGraphicSymbolCategoryProvider : IConcurrentGraphicSymbolCategoryProvider,
        Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.GraphicSymbol.EventArgs.GraphicSymbolDataInMemoryCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
        Eldeza.EventBroker.IConcurrentEventSubscriber
    {
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.GraphicSymbol.EventArgs.GraphicSymbolDataInMemoryCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly IConcurrentGraphicSymbolCategoryProvider __item2;
        private readonly ILogger _logger;

        /// <summary>
        /// Throws if either argument is null. The three casts below throw InvalidCastException
        /// unless the object implements all three interfaces, so a wrong object fails at
        /// construction rather than on the first call.
        /// </summary>
        internal CallLoggerForConcurrentGraphicSymbolCategoryProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.GraphicSymbol.EventArgs.GraphicSymbolDataInMemoryCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentGraphicSymbolCategoryProvider)__value;
        }

        public Task OnRaise(EventPack<Eldeza.GraphicSymbol.EventArgs.GraphicSymbolDataInMemoryCacheChangedEventArgs> pack)
        {
            var __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolCategoryProvider.OnRaise";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.GraphicSymbol.EventArgs.GraphicSymbolDataInMemoryCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // Started after the entry log so that building and writing that log are not counted in
            // the elapsed time.
            var __stopwatch = Stopwatch.StartNew();

            try
            {
                var __returnValue = __item1.OnRaise(pack);
                __stopwatch.Stop();
                // The inner call returns a Task, so the elapsed time covers only the synchronous
                // part up to the point it returns, not the completion of the handling, and the
                // logged value is the Task itself.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw keeps the original stack trace, so callers see the exception as if
                // the proxy were not in between.
                throw;
            }
        }

        public bool TryProvide(string graphicSymbolPath, [MaybeNullWhen(false)] out string category)
        {
            var __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolCategoryProvider.TryProvide";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"string graphicSymbolPath = {graphicSymbolPath} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = Stopwatch.StartNew();

            try
            {
                // The out value is passed straight through and is not logged; the result log shows
                // only the boolean.
                var __returnValue = __item2.TryProvide(graphicSymbolPath, out category);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
