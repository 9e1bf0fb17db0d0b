/*
 * Wraps an ICodeAndTitleInputDialog so that TryGetCodeAndTitle goes to the wrapped dialog, with
 * its five text inputs and its boolean outcome written to the logger and the call timed in
 * milliseconds; a failure is logged as a warning and rethrown unchanged.
 */
namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForCodeAndTitleInputDialog : global::Eldeza.ProjectExplorer.ViewModels.ICodeAndTitleInputDialog
    {
        private readonly global::Eldeza.ProjectExplorer.ViewModels.ICodeAndTitleInputDialog __item0;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both arguments pass through the null guard before either field is assigned.
        /// </summary>
        internal CallLoggerForCodeAndTitleInputDialog(global::Eldeza.ProjectExplorer.ViewModels.ICodeAndTitleInputDialog __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public bool TryGetCodeAndTitle(string windowTitle, string codeLabel, string codeWatermark, string titleLabel, string titleWatermark, out string code, out string title)
        {
            string methodName___0 = "Eldeza.ProjectExplorer.ViewModels.CodeAndTitleInputDialog.TryGetCodeAndTitle";
            var arguments___0 = new global::System.Text.StringBuilder();
            // Each input is appended as "type name = value " with a trailing space, so the five
            // pairs form one space-separated string in parameter order; a null input shows as
            // empty text after "= ".
            arguments___0.Append($"string windowTitle = {windowTitle} ");
            arguments___0.Append($"string codeLabel = {codeLabel} ");
            arguments___0.Append($"string codeWatermark = {codeWatermark} ");
            arguments___0.Append($"string titleLabel = {titleLabel} ");
            arguments___0.Append($"string titleWatermark = {titleWatermark} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___0, arguments___0.ToString());
            var stopwatch___0 = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // code and title pass straight through as out arguments, so whatever the wrapped
                // dialog assigns reaches the caller directly; neither value is logged, only the
                // returned flag.
                bool __result = __item0.TryGetCodeAndTitle(windowTitle, codeLabel, codeWatermark, titleLabel, titleWatermark, out code, out title);
                stopwatch___0.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___0, __result, stopwatch___0.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                // No elapsed time is logged on failure, and throw; keeps the original stack trace.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___0, __exception);
                throw;
            }
        }
    }
}
