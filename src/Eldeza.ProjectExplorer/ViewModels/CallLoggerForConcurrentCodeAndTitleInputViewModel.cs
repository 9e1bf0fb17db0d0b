/*
 * Wraps a concurrent code-and-title input view model so that reads and writes of Code and Title go
 * to the wrapped instance with logging and timing around each one, and so that its PropertyChanged
 * notifications reach the wrapper's own subscribers with the wrapper as sender. The constructor
 * casts one object to both IConcurrentCodeAndTitleInputViewModel and INotifyPropertyChanged and
 * subscribes to the latter. Subscriptions made on the wrapper are logged and kept in a private
 * event that the relay handler raises. Each accessor logs an "is called" debug entry, times the
 * forwarded call, and then logs either the result with elapsed milliseconds or a warning before
 * rethrowing.
 */
namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    [global::System.Diagnostics.DebuggerStepThrough]
    public sealed class CallLoggerForConcurrentCodeAndTitleInputViewModel : global::Eldeza.ProjectExplorer.ViewModels.IConcurrentCodeAndTitleInputViewModel, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// __item0 and __item1 refer to the same object through two interfaces; __item0 serves Code
        /// and Title, and __item1 is used only for the constructor's subscription.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.IConcurrentCodeAndTitleInputViewModel __item0;

        private readonly global::System.ComponentModel.INotifyPropertyChanged __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Holds handlers added through the wrapper; the relay handler invokes this event when the
        /// wrapped object reports a change.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        /// <summary>
        /// Implemented explicitly, so handlers are added through an INotifyPropertyChanged
        /// reference and stay on the wrapper instead of being attached to the wrapped object.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged {
            add
            {
                string methodName___0 = "Eldeza.ProjectExplorer.ViewModels.ConcurrentCodeAndTitleInputViewModel.add_PropertyChanged";
                var arguments___0 = new global::System.Text.StringBuilder();
                arguments___0.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___0, arguments___0.ToString());
                var stopwatch___0 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding a null handler leaves the list unchanged, and a handler added twice
                    // is called twice for each notification.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    stopwatch___0.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName___0, stopwatch___0.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___0, __exception);
                    throw;
                }
            }
            remove
            {
                string methodName___1 = "Eldeza.ProjectExplorer.ViewModels.ConcurrentCodeAndTitleInputViewModel.remove_PropertyChanged";
                var arguments___1 = new global::System.Text.StringBuilder();
                arguments___1.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___1, arguments___1.ToString());
                var stopwatch___1 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that is not present does nothing and raises no error; one
                    // removal takes off only the last matching occurrence.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    stopwatch___1.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName___1, stopwatch___1.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___1, __exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes the event arguments on unchanged, so the property name stays the wrapped
        /// object's, but replaces the sender with this wrapper; when nobody has subscribed, the
        /// null-conditional call skips the invoke.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The object must implement both interfaces; if it does not, a failed cast throws
        /// InvalidCastException once the null checks have passed, before any subscription exists.
        /// </summary>
        internal CallLoggerForConcurrentCodeAndTitleInputViewModel(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.ProjectExplorer.ViewModels.IConcurrentCodeAndTitleInputViewModel)__value;
            __item1 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
            // Subscribing after all fields are assigned means a notification can only arrive once
            // the wrapper is complete; nothing in this class unsubscribes, so the wrapped object
            // keeps a reference to the wrapper while subscribed.
            __item1.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }

        public string Code {
            get
            {
                // The fixed name string identifies the wrapped view model's accessor in the log,
                // not the wrapper's type.
                string methodName___2 = "Eldeza.ProjectExplorer.ViewModels.ConcurrentCodeAndTitleInputViewModel.get_Code";
                var arguments___2 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___2, arguments___2.ToString());
                var stopwatch___2 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Nothing is cached, so every read asks the wrapped view model again.
                    string __result = __item0.Code;
                    stopwatch___2.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___2, __result, stopwatch___2.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    // The warning carries no elapsed time, and throw; preserves the original stack
                    // trace for the caller.
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___2, __exception);
                    throw;
                }
            }
            set
            {
                string methodName___3 = "Eldeza.ProjectExplorer.ViewModels.ConcurrentCodeAndTitleInputViewModel.set_Code";
                var arguments___3 = new global::System.Text.StringBuilder();
                // Setting Code to AB12 logs "string value = AB12 " with a trailing space; a null
                // value would show as empty text after "= ".
                arguments___3.Append($"string value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___3, arguments___3.ToString());
                var stopwatch___3 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // If the wrapped setter raises PropertyChanged while it runs, subscribers of
                    // the wrapper are notified before the exit entry is logged.
                    __item0.Code = value;
                    stopwatch___3.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName___3, stopwatch___3.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___3, __exception);
                    throw;
                }
            }
        }

        public string Title {
            get
            {
                string methodName___4 = "Eldeza.ProjectExplorer.ViewModels.ConcurrentCodeAndTitleInputViewModel.get_Title";
                var arguments___4 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___4, arguments___4.ToString());
                var stopwatch___4 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Title is read through the same path as Code, with each read forwarded and
                    // its result logged before being returned.
                    string __result = __item0.Title;
                    stopwatch___4.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___4, __result, stopwatch___4.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___4, __exception);
                    throw;
                }
            }
            set
            {
                string methodName___5 = "Eldeza.ProjectExplorer.ViewModels.ConcurrentCodeAndTitleInputViewModel.set_Title";
                var arguments___5 = new global::System.Text.StringBuilder();
                // The text is built before the logger is called, whatever the logger then does
                // with the entry.
                arguments___5.Append($"string value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___5, arguments___5.ToString());
                var stopwatch___5 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // A change notification the wrapped setter raises for Title reaches the
                    // wrapper's subscribers with the wrapper as sender.
                    __item0.Title = value;
                    stopwatch___5.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName___5, stopwatch___5.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___5, __exception);
                    throw;
                }
            }
        }
    }
}
