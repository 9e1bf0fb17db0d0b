/*
 * Wraps an IApplyDwgViewTemplateViewModel so that each read or write of SelectedTemplate and each
 * read of Templates goes unchanged to the wrapped instance and is recorded in the logger. Every
 * accessor follows the same path: it builds an argument string, logs a debug "is called" entry,
 * times the forwarded call with a stopwatch, and then logs either a debug entry with the result
 * and elapsed milliseconds or a warning with the exception before rethrowing it. The two fields
 * are set once in the constructor and shared by every accessor, and no other state is kept.
 */
namespace Eldeza.ProjectExplorer.ViewModels
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these accessors, so stepping into a call on
    /// the wrapper lands in the wrapped implementation.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    [global::System.Diagnostics.DebuggerStepThrough]
    public sealed class CallLoggerForApplyDwgViewTemplateViewModel : global::Eldeza.ProjectExplorer.ViewModels.IApplyDwgViewTemplateViewModel
    {
        private readonly global::Eldeza.ProjectExplorer.ViewModels.IApplyDwgViewTemplateViewModel __item0;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both arguments pass through the null guard before either field is assigned.
        /// </summary>
        internal CallLoggerForApplyDwgViewTemplateViewModel(global::Eldeza.ProjectExplorer.ViewModels.IApplyDwgViewTemplateViewModel __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public global::Eldeza.ProductCategorization.Ui.CategorizedProductWithViews? SelectedTemplate {
            get
            {
                // The logged name is this fixed string for the ApplyDwgViewTemplateViewModel
                // accessor, not the wrapper's own type, so log entries read as calls on the view
                // model itself.
                string methodName___0 = "Eldeza.ProjectExplorer.ViewModels.ApplyDwgViewTemplateViewModel.get_SelectedTemplate";
                // A getter takes no arguments, so this builder stays empty and the "is called"
                // entry carries an empty Arguments value.
                var arguments___0 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___0, arguments___0.ToString());
                // Timing starts only after the entry log, so the elapsed milliseconds cover the
                // forwarded call and not the logging before it.
                var stopwatch___0 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::Eldeza.ProductCategorization.Ui.CategorizedProductWithViews? __result = __item0.SelectedTemplate;
                    stopwatch___0.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___0, __result, stopwatch___0.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    // On failure the stopwatch is left running and no elapsed time is logged;
                    // throw; rethrows the same exception with its original stack trace, so callers
                    // see what the wrapped getter threw.
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___0, __exception);
                    throw;
                }
            }
            set
            {
                string methodName___1 = "Eldeza.ProjectExplorer.ViewModels.ApplyDwgViewTemplateViewModel.set_SelectedTemplate";
                var arguments___1 = new global::System.Text.StringBuilder();
                // The value is formatted into the text before the logger is called; a null value
                // shows as nothing after "value = ", because interpolating null yields an empty
                // string.
                arguments___1.Append($"Eldeza.ProductCategorization.Ui.CategorizedProductWithViews? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___1, arguments___1.ToString());
                var stopwatch___1 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item0.SelectedTemplate = value;
                    stopwatch___1.Stop();
                    // A setter has no result, so the exit entry carries only the name and the
                    // elapsed time.
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName___1, stopwatch___1.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___1, __exception);
                    throw;
                }
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ProductCategorization.Ui.CategorizedProductWithViews> Templates {
            get
            {
                string methodName___2 = "Eldeza.ProjectExplorer.ViewModels.ApplyDwgViewTemplateViewModel.get_Templates";
                var arguments___2 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___2, arguments___2.ToString());
                var stopwatch___2 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Templates has only a getter here; the list reference from the wrapped view
                    // model is handed back as is, with no copy made by the wrapper.
                    global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ProductCategorization.Ui.CategorizedProductWithViews> __result = __item0.Templates;
                    stopwatch___2.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___2, __result, stopwatch___2.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___2, __exception);
                    throw;
                }
            }
        }
    }
}
