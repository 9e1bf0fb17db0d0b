/*
 * Puts debug logging around a value-input dialog. Each TryGetValue overload logs its input
 * arguments, forwards the call to the wrapped dialog, then logs the Boolean result and the elapsed
 * milliseconds. An exception is logged as a warning and rethrown unchanged. The out value is
 * filled by the wrapped dialog and passed back without being logged.
 */
#pragma warning disable
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ProjectExplorer.ViewModels;
using Prisarix.Common.Logging;
using System;

namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForValueInputDialog : global::Eldeza.ProjectExplorer.ViewModels.IValueInputDialog
    {
        /// <summary>
        /// This is the single target of both overloads; it is supplied typed, so no cast is needed.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.IValueInputDialog __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both arguments are checked for null before they are stored, so every later call can rely
        /// on both fields.
        /// </summary>
        internal CallLoggerForValueInputDialog(global::Eldeza.ProjectExplorer.ViewModels.IValueInputDialog __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, @"__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, @"logger");
            _logger = logger;
            __item0 = __value;
        }
        /// <summary>
        /// Only windowTitle, fieldLabel and watermark go into the log text; the value the user
        /// enters is returned through out but never logged.
        /// </summary>
        public bool TryGetValue(string windowTitle, string fieldLabel, string watermark, out string value)
        {
            string __7 = "Eldeza.ProjectExplorer.ViewModels.ValueInputDialog.TryGetValue";
            var __8 = new global::System.Text.StringBuilder();
            __8.Append($"string windowTitle = {windowTitle} ");
            __8.Append($"string fieldLabel = {fieldLabel} ");
            __8.Append($"string watermark = {watermark} ");
            _logger.Debug("{MethodName} is called {Arguments}", __7, __8.ToString());
            var __9 = global::System.Diagnostics.Stopwatch.StartNew();
            try {
                // The out parameter is passed straight through, so whatever the target assigns
                // becomes the caller's value. If the target throws, the exception leaves this
                // method and no value is returned.
                var __1 = __item0.TryGetValue(windowTitle, fieldLabel, watermark, out value);
                __9.Stop();
                // The logged return value is only the Boolean outcome of the dialog call.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __7, __1, __9.ElapsedMilliseconds);
                return __1;
            } catch (global::System.Exception __2) {
                _logger.Warning("{MethodName} throws {@Exception}", __7, __2);
                throw;
            }
        }
        /// <summary>
        /// This overload also passes a list of suggestions. The list appears in the log as whatever
        /// its ToString produces, not as its individual entries.
        /// </summary>
        public bool TryGetValue(string windowTitle, string fieldLabel, string watermark, global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<string> suggestions, out string value)
        {
            // Both overloads log the same method name, so in the log they differ only by whether a
            // suggestions argument is present.
            string __7 = "Eldeza.ProjectExplorer.ViewModels.ValueInputDialog.TryGetValue";
            var __8 = new global::System.Text.StringBuilder();
            __8.Append($"string windowTitle = {windowTitle} ");
            __8.Append($"string fieldLabel = {fieldLabel} ");
            __8.Append($"string watermark = {watermark} ");
            __8.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<string> suggestions = {suggestions} ");
            _logger.Debug("{MethodName} is called {Arguments}", __7, __8.ToString());
            var __9 = global::System.Diagnostics.Stopwatch.StartNew();
            try {
                var __1 = __item0.TryGetValue(windowTitle, fieldLabel, watermark, suggestions, out value);
                __9.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __7, __1, __9.ElapsedMilliseconds);
                return __1;
            } catch (global::System.Exception __2) {
                _logger.Warning("{MethodName} throws {@Exception}", __7, __2);
                throw;
            }
        }
    }
}
