/*
 * Wraps a collaboration server settings view model so that each property access and each change to
 * PropertyChanged subscriptions is forwarded and logged, while change notifications from the
 * wrapped object are raised again with the wrapper as sender. The constructor takes a single
 * object, casts it to both ICollaborationServerSettingsViewModel and INotifyPropertyChanged, and
 * then subscribes to the wrapped object's PropertyChanged. Property accessors log an "is called"
 * debug entry with any argument, time the forwarded call, and then log the result and elapsed
 * milliseconds, or log a warning and rethrow. Handlers attached through the wrapper are kept in
 * its own event, which the relay handler invokes; they are never attached to the wrapped object.
 */
namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    [global::System.Diagnostics.DebuggerStepThrough]
    public sealed class CallLoggerForCollaborationServerSettingsViewModel : global::Eldeza.ProjectExplorer.ViewModels.ICollaborationServerSettingsViewModel, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// __item0 and __item1 refer to the same object through two interfaces; __item0 serves the
        /// properties, and __item1 is used only for the subscription made in the constructor.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.ICollaborationServerSettingsViewModel __item0;

        private readonly global::System.ComponentModel.INotifyPropertyChanged __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Holds the handlers of the wrapper's own subscribers; the explicit PropertyChanged
        /// accessors below add to and remove from it, and the relay handler invokes it.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        /// <summary>
        /// Implemented explicitly, so subscribing needs a reference typed as
        /// INotifyPropertyChanged; a handler added here is logged and stored on the wrapper, not
        /// passed on to the wrapped object.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged {
            add
            {
                string methodName___0 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.add_PropertyChanged";
                var arguments___0 = new global::System.Text.StringBuilder();
                // The delegate is formatted with its default ToString, so the log shows its type
                // name rather than its target, and a null handler shows as empty text.
                arguments___0.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___0, arguments___0.ToString());
                var stopwatch___0 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding a null handler leaves the invocation list unchanged; duplicates are
                    // kept, so a handler added twice runs twice for each notification.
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
                string methodName___1 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.remove_PropertyChanged";
                var arguments___1 = new global::System.Text.StringBuilder();
                arguments___1.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___1, arguments___1.ToString());
                var stopwatch___1 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged without an
                    // error; if a handler was added twice, one removal takes off only its last
                    // occurrence.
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
        /// Relays each notification from the wrapped object: the event arguments, including the
        /// property name, pass through unchanged, but the sender becomes this wrapper, so listeners
        /// see the object they subscribed to. With no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The single object must implement both interfaces; if it does not, a cast throws
        /// InvalidCastException after the null checks and before the subscription is made.
        /// </summary>
        internal CallLoggerForCollaborationServerSettingsViewModel(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.ProjectExplorer.ViewModels.ICollaborationServerSettingsViewModel)__value;
            __item1 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
            // The subscription is made last, once every field is set, and nothing in this class
            // removes it, so the wrapped object holds a reference to this wrapper through the
            // delegate while the subscription stands.
            __item1.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }

        public string ServerUrl {
            get
            {
                // As in every accessor here, the logged name is a fixed string for the wrapped
                // view model's accessor, not the wrapper's type name.
                string methodName___2 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.get_ServerUrl";
                var arguments___2 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___2, arguments___2.ToString());
                var stopwatch___2 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Each read goes to the wrapped view model and nothing is cached, so repeated
                    // reads can return different values as its state changes.
                    string __result = __item0.ServerUrl;
                    stopwatch___2.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___2, __result, stopwatch___2.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    // No elapsed time is logged on failure, and throw; rethrows the same exception
                    // with its original stack trace.
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___2, __exception);
                    throw;
                }
            }
            set
            {
                string methodName___3 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.set_ServerUrl";
                var arguments___3 = new global::System.Text.StringBuilder();
                // Setting ServerUrl to abc logs the argument text "string value = abc " with a
                // trailing space, built before the logger is called.
                arguments___3.Append($"string value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___3, arguments___3.ToString());
                var stopwatch___3 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // If the wrapped setter raises PropertyChanged while it runs, the relayed
                    // notification reaches the wrapper's subscribers before the exit entry below
                    // is logged.
                    __item0.ServerUrl = value;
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

        public string? RemoteProjectName {
            get
            {
                string methodName___4 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.get_RemoteProjectName";
                var arguments___4 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___4, arguments___4.ToString());
                var stopwatch___4 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The result may be null, and it is logged and returned as received.
                    string? __result = __item0.RemoteProjectName;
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
                string methodName___5 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.set_RemoteProjectName";
                var arguments___5 = new global::System.Text.StringBuilder();
                // A null value shows as empty text after "value = ", because interpolating null
                // yields an empty string.
                arguments___5.Append($"string? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___5, arguments___5.ToString());
                var stopwatch___5 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item0.RemoteProjectName = value;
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

        public bool CreateNewCollaborationProject {
            get
            {
                string methodName___6 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.get_CreateNewCollaborationProject";
                var arguments___6 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___6, arguments___6.ToString());
                var stopwatch___6 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    bool __result = __item0.CreateNewCollaborationProject;
                    stopwatch___6.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___6, __result, stopwatch___6.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___6, __exception);
                    throw;
                }
            }
            set
            {
                string methodName___7 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.set_CreateNewCollaborationProject";
                var arguments___7 = new global::System.Text.StringBuilder();
                // A bool formats as True or False, so setting true logs "bool value = True ".
                arguments___7.Append($"bool value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___7, arguments___7.ToString());
                var stopwatch___7 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item0.CreateNewCollaborationProject = value;
                    stopwatch___7.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName___7, stopwatch___7.ElapsedMilliseconds);
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___7, __exception);
                    throw;
                }
            }
        }

        public bool AllSettingsCorrect {
            get
            {
                string methodName___8 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.get_AllSettingsCorrect";
                var arguments___8 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___8, arguments___8.ToString());
                var stopwatch___8 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // AllSettingsCorrect, ServerErrorText and RemoteServerProjects have only
                    // getters on the wrapper, so their values come entirely from the wrapped view
                    // model on each read.
                    bool __result = __item0.AllSettingsCorrect;
                    stopwatch___8.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___8, __result, stopwatch___8.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___8, __exception);
                    throw;
                }
            }
        }

        public string? ServerErrorText {
            get
            {
                string methodName___9 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.get_ServerErrorText";
                var arguments___9 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___9, arguments___9.ToString());
                var stopwatch___9 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The error text may be null; it reaches the exit entry and the caller
                    // unchanged.
                    string? __result = __item0.ServerErrorText;
                    stopwatch___9.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___9, __result, stopwatch___9.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___9, __exception);
                    throw;
                }
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<string> RemoteServerProjects {
            get
            {
                string methodName___10 = "Eldeza.ProjectExplorer.ViewModels.CollaborationServerSettingsViewModel.get_RemoteServerProjects";
                var arguments___10 = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName___10, arguments___10.ToString());
                var stopwatch___10 = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The list reference from the wrapped view model is returned as is, with no
                    // copy made by the wrapper, so callers get the same list object the wrapped
                    // model handed out.
                    global::System.Collections.Generic.IReadOnlyList<string> __result = __item0.RemoteServerProjects;
                    stopwatch___10.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName___10, __result, stopwatch___10.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName___10, __exception);
                    throw;
                }
            }
        }
    }
}
