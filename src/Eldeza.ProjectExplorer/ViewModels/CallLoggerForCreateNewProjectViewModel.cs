/*
 * Wraps an object that implements both ICreateNewProjectViewModel and INotifyPropertyChanged, and
 * logs and times every interface member before forwarding it. Each forwarding member follows the
 * same sequence. It builds its name and argument text, writes a Debug entry, starts a Stopwatch
 * and calls the wrapped object. It then writes a second Debug entry with the elapsed milliseconds
 * and, for getters, the returned value. A failing call is logged as a Warning and rethrown
 * unchanged. Property-change notifications are relayed: the constructor subscribes to the wrapped
 * object's event, and the proxy re-raises each one to its own subscribers with itself as sender.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.ComponentModel;
using System.Text;

#pragma warning disable S103 // Lines should not be too long

namespace Eldeza.ProjectExplorer.ViewModels
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these wrapper members, so stepping into a
    /// call does not stop on the proxy's own lines.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForCreateNewProjectViewModel : global::Eldeza.ProjectExplorer.ViewModels.ICreateNewProjectViewModel, global::System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// The wrapped object seen through the view-model interface; every property read, write and
        /// method call below is forwarded to it.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.ICreateNewProjectViewModel __item0;
        
        /// <summary>
        /// The same object seen as INotifyPropertyChanged; it is only used in the constructor, to
        /// subscribe the relay handler.
        /// </summary>
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item1;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Holds the handlers attached to this proxy, kept apart from the wrapped object's own
        /// event, so subscribers never attach to the inner object and only hear what the relay
        /// handler re-raises.
        /// </summary>
        private event System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        /// <summary>
        /// Explicit implementation: consumers subscribing through INotifyPropertyChanged add and
        /// remove handlers on the private event above, and each add or remove is itself logged and
        /// timed like any other member.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler? System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.CreateNewProjectViewModel.add_PropertyChanged";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                // Interpolating a null handler yields empty text, so the entry then ends right
                // after "value = ".
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                // The stopwatch starts after the call entry is written, so time spent logging is
                // not part of the reported milliseconds.
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
                }
                catch (System.Exception exception)
                {
                    // Only the failure path skips the elapsed time; the bare throw rethrows with
                    // the original stack trace, so callers see the same exception they would get
                    // without the proxy.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }

            }
            remove
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.CreateNewProjectViewModel.remove_PropertyChanged";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added, or null, leaves the list unchanged
                    // and does not throw; if the same handler was added twice, only its last
                    // occurrence is removed.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }

            }
        }

        /// <summary>
        /// Relay for the wrapped object's notifications: the original sender is replaced by this
        /// proxy, so handlers receive the object they subscribed to, while the event args,
        /// including the property name, pass through untouched.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // With no subscribers the null-conditional call does nothing; relayed notifications
            // are not logged or timed.
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Takes a plain object because it must implement two interfaces; null for either argument
        /// is refused by the guard calls before any field is set.
        /// </summary>
        internal CallLoggerForCreateNewProjectViewModel(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each cast throws InvalidCastException if the object lacks that interface, so no
            // half-built proxy is returned.
            this.__item0 = (global::Eldeza.ProjectExplorer.ViewModels.ICreateNewProjectViewModel)__value;
            this.__item1 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
            // From here on, the wrapped object's handler list holds a reference back to this proxy
            // through the relay delegate.
            this.__item1.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }

        public void SaveDefaultUserSettings()
        {
            System.String methodName = "Eldeza.ProjectExplorer.ViewModels.CreateNewProjectViewModel.SaveDefaultUserSettings";
            // No parameters, so the builder stays empty and the call entry carries empty argument
            // text.
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.SaveDefaultUserSettings();
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }

        }

        public global::Eldeza.ProjectExplorer.ViewModels.IProjectLocationSettingsViewModel ProjectLocationSettingsViewModel
        {
            get
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.CreateNewProjectViewModel.get_ProjectLocationSettingsViewModel";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The child view model is returned as is, not wrapped, so calls the caller
                    // makes on it are not logged by this proxy.
                    global::Eldeza.ProjectExplorer.ViewModels.IProjectLocationSettingsViewModel methodReturnValue = this.__item0.ProjectLocationSettingsViewModel;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodReturnValue, watch.ElapsedMilliseconds);
                    return methodReturnValue;
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }

            }
        }

        public global::Eldeza.ProjectExplorer.ViewModels.ICollaborationServerSettingsViewModel CollaborationServerSettingsViewModel
        {
            get
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.CreateNewProjectViewModel.get_CollaborationServerSettingsViewModel";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::Eldeza.ProjectExplorer.ViewModels.ICollaborationServerSettingsViewModel methodReturnValue = this.__item0.CollaborationServerSettingsViewModel;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodReturnValue, watch.ElapsedMilliseconds);
                    return methodReturnValue;
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }

            }
        }

        public System.Boolean UseCollaborationServer
        {
            get
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.CreateNewProjectViewModel.get_UseCollaborationServer";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System.Boolean methodReturnValue = this.__item0.UseCollaborationServer;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodReturnValue, watch.ElapsedMilliseconds);
                    return methodReturnValue;
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }

            }
            set
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.CreateNewProjectViewModel.set_UseCollaborationServer";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                // A bool interpolates as True or False, giving for example "bool value = True ".
                arguments.Append($"bool value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // If the wrapped object raises PropertyChanged while handling this assignment,
                    // the notification reaches this proxy's subscribers through the relay before
                    // the "returns" entry and is counted in this call's elapsed time.
                    this.__item0.UseCollaborationServer = value;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }

            }
        }

        public System.Boolean AllSettingsCorrect
        {
            get
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.CreateNewProjectViewModel.get_AllSettingsCorrect";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read afresh on every access, so each check costs two Debug entries and a
                    // call into the wrapped object.
                    System.Boolean methodReturnValue = this.__item0.AllSettingsCorrect;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodReturnValue, watch.ElapsedMilliseconds);
                    return methodReturnValue;
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }

            }
        }

    }

}
