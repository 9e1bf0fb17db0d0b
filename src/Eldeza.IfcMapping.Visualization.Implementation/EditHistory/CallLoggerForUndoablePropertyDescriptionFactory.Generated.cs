/*
 * Wraps another IUndoablePropertyDescriptionFactory and logs each Create call around the forwarded
 * call. A debug entry records the argument, the call goes to the wrapped factory, and a second
 * debug entry records the returned description and the elapsed milliseconds. If the wrapped call
 * throws, a warning is logged and the exception is rethrown unchanged. The constructor rejects a
 * null factory or logger before storing either.
 */
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System;
using System.Text;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForUndoablePropertyDescriptionFactory : Eldeza.IfcMapping.Visualization.EditHistory.IUndoablePropertyDescriptionFactory
    {
        /// <summary>
        /// The wrapped factory that receives every Create call.
        /// </summary>
        private readonly Eldeza.IfcMapping.Visualization.EditHistory.IUndoablePropertyDescriptionFactory __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForUndoablePropertyDescriptionFactory(Eldeza.IfcMapping.Visualization.EditHistory.IUndoablePropertyDescriptionFactory __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
             this.__item0 = __value;
        }

        public Eldeza.PropertyPage.Interfaces.IPropertyDescription Create(Eldeza.PropertyPage.Interfaces.IPropertyDescription original)
        {
            #region Before Create
            // The logged name is the wrapped implementation's Create, not this wrapper's.
            const string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.EditHistory.UndoablePropertyDescriptionFactory.Create";
            var __argumentsText = new StringBuilder();
            // String concatenation turns a null original into empty text, so the log shows nothing
            // after the equals sign.
            __argumentsText.Append("Eldeza.PropertyPage.Interfaces.IPropertyDescription original = " + original + " ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsText.ToString());
            // The timer starts after the first log entry, so that entry's cost is not counted.
            var __stopwatch = Stopwatch.StartNew();
            #endregion
            try
            {
                #region Actual Call
                Eldeza.PropertyPage.Interfaces.IPropertyDescription __returnValue = __item0.Create(original);
                #endregion
                #region After Create
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
                #endregion
            }
            catch (Exception __exception)
            {
                // On failure only this warning is written; there is no "returns" entry and no
                // elapsed time.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
