/*
 * Wraps one object that implements both IProjectLocationSettingsViewModel and
 * INotifyPropertyChanged. Every property read, property write and PropertyChanged subscription is
 * forwarded to that object. Each call is logged at debug level with its arguments, and again after
 * it returns with the returned value and the elapsed milliseconds. An exception is logged as a
 * warning and then rethrown unchanged. The constructor subscribes to the wrapped object's
 * PropertyChanged and raises each event again with this wrapper as the sender. Listeners attach to
 * the wrapper's own private event, so they are never attached to the wrapped object directly.
 */
#pragma warning disable
using System.Windows.Input;
using System;
using Eldeza.ProjectExplorer.ViewModels;
using Prisarix.Common.Logging;
using System.ComponentModel;

namespace Eldeza.ProjectExplorer.ViewModels
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, so stepping into a property
    /// lands in the wrapped object's code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass()]
    public sealed class CallLoggerForProjectLocationSettingsViewModel : global::Eldeza.ProjectExplorer.ViewModels.IProjectLocationSettingsViewModel, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// This is the same instance as __item1, seen through INotifyPropertyChanged; it is used
        /// only in the constructor to hook the relay handler.
        /// </summary>
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item0;
        /// <summary>
        /// This is the target of every forwarded property get and set.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.IProjectLocationSettingsViewModel __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Holds the handlers added through the explicit interface event below; only the relay
        /// method raises it.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through an
        /// INotifyPropertyChanged reference; it logs, then changes the private event rather than
        /// the wrapped object's event.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add {
                // The logged method name uses ProjectLocationSettingsViewModel, not this class's
                // name, so log entries name the target's member.
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.add_PropertyChanged";
                var __1 = new global::System.Text.StringBuilder();
                // The handler is formatted through string interpolation, so the log shows the
                // delegate's ToString text rather than the method it points to.
                __1.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                // The stopwatch starts after the "is called" entry is written, so the measured
                // time excludes that logging.
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    __2.Stop();
                    // This line is reached only on success; elapsed time is whole milliseconds, so
                    // a call shorter than 1 ms logs 0.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __0, __2.ElapsedMilliseconds);
                } catch (global::System.Exception __3) {
                    // The exception is passed with the @ destructuring marker, and no elapsed time
                    // is logged on this path.
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    // A bare throw rethrows the original exception with its stack trace, so
                    // callers see the same failure they would get without the wrapper.
                    throw;
                }
            }
            remove {
                string __4 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.remove_PropertyChanged";
                var __5 = new global::System.Text.StringBuilder();
                __5.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __4, __5.ToString());
                var __6 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    // Removing a handler that was never added leaves the delegate list unchanged
                    // and does not throw.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    __6.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __4, __6.ElapsedMilliseconds);
                } catch (global::System.Exception __7) {
                    _logger.Warning("{MethodName} throws {@Exception}", __4, __7);
                    throw;
                }
            }
        }
        /// <summary>
        /// Relays the wrapped object's notifications, replacing the sender with this wrapper so
        /// listeners see the object they subscribed to; with no subscribers, the null-conditional
        /// call does nothing.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }
        /// <summary>
        /// The target is typed as object and cast to both interfaces below. A value that lacks
        /// either interface fails with InvalidCastException after the null guards pass.
        /// </summary>
        internal CallLoggerForProjectLocationSettingsViewModel(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, @"__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, @"logger");
            // The logger is assigned before the target is hooked, so any call that reaches the
            // wrapper already has a logger.
            _logger = logger;
            __item0 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
            __item1 = (global::Eldeza.ProjectExplorer.ViewModels.IProjectLocationSettingsViewModel)__value;
            // From this point, every PropertyChanged the target raises, including those caused by
            // setters called through this wrapper, reaches the relay above.
            __item0.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }
        public string Name
        {
            get
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.get_Name";
                var __1 = new global::System.Text.StringBuilder();
                // No arguments are appended for a getter, so the Arguments placeholder receives
                // empty text.
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    // The target's getter runs exactly once; the same value is logged and
                    // returned.
                    var __4 = __item1.Name;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __0, __4, __2.ElapsedMilliseconds);
                    return __4;
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
            set
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.set_Name";
                var __1 = new global::System.Text.StringBuilder();
                __1.Append($"string value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    ((global::Eldeza.ProjectExplorer.ViewModels.IProjectLocationSettingsViewModel)__item1).Name = value;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __0, __2.ElapsedMilliseconds);
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
        }
        public string Path
        {
            get
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.get_Path";
                var __1 = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    // The value is read once from the target and returned unchanged; the wrapper
                    // caches nothing.
                    var __4 = __item1.Path;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __0, __4, __2.ElapsedMilliseconds);
                    return __4;
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
            set
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.set_Path";
                var __1 = new global::System.Text.StringBuilder();
                // The value is interpolated into the argument text, so a null path appears as
                // nothing after the equals sign.
                __1.Append($"string? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    ((global::Eldeza.ProjectExplorer.ViewModels.IProjectLocationSettingsViewModel)__item1).Path = value;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __0, __2.ElapsedMilliseconds);
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
        }
        public string ProjectTemplateFullPath
        {
            get
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.get_ProjectTemplateFullPath";
                var __1 = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    // This property is read-only through this interface, so only reads can be
                    // logged.
                    var __4 = __item1.ProjectTemplateFullPath;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __0, __4, __2.ElapsedMilliseconds);
                    return __4;
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
        }
        public string ProjectTemplateFileName
        {
            get
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.get_ProjectTemplateFileName";
                var __1 = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    var __4 = __item1.ProjectTemplateFileName;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __0, __4, __2.ElapsedMilliseconds);
                    return __4;
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
        }
        /// <summary>
        /// The Boolean result is logged as returned, so each read records True or False with its
        /// timing.
        /// </summary>
        public bool UseProjectTemplate
        {
            get
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.get_UseProjectTemplate";
                var __1 = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    var __4 = __item1.UseProjectTemplate;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __0, __4, __2.ElapsedMilliseconds);
                    return __4;
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
        }
        public global::System.Windows.Input.ICommand SelectFolderCommand
        {
            get
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.get_SelectFolderCommand";
                var __1 = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    // Only fetching the command is logged. The caller receives the target's own
                    // ICommand instance, so Execute and CanExecute calls on it bypass this
                    // wrapper.
                    var __4 = __item1.SelectFolderCommand;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __0, __4, __2.ElapsedMilliseconds);
                    return __4;
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
        }
        public bool AllSettingsCorrect
        {
            get
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.get_AllSettingsCorrect";
                var __1 = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    // Every read is logged, so repeated reads of this value each leave a debug
                    // entry with the result at that moment.
                    var __4 = __item1.AllSettingsCorrect;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __0, __4, __2.ElapsedMilliseconds);
                    return __4;
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
        }
        public string ErrorText
        {
            get
            {
                string __0 = "Eldeza.ProjectExplorer.ViewModels.ProjectLocationSettingsViewModel.get_ErrorText";
                var __1 = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __0, __1.ToString());
                var __2 = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    // The message text is forwarded and logged as the target returns it; no
                    // formatting or null handling is added here.
                    var __4 = __item1.ErrorText;
                    __2.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __0, __4, __2.ElapsedMilliseconds);
                    return __4;
                } catch (global::System.Exception __3) {
                    _logger.Warning("{MethodName} throws {@Exception}", __0, __3);
                    throw;
                }
            }
        }
    }
}
