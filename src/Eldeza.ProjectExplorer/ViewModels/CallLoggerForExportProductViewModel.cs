/*
 * Wraps an object implementing both IExportProductViewModel and INotifyPropertyChanged, and logs
 * and times each interface member before forwarding it. Each member writes a Debug entry with its
 * name and arguments and runs a Stopwatch around the inner call. On success it writes a Debug
 * entry with the elapsed milliseconds and any returned value; on failure it writes a Warning and
 * rethrows. The logged names carry the wrapped class name, so entries read as calls to it.
 * Property-change notifications from the wrapped object are relayed by a handler subscribed in the
 * constructor, which re-raises them on the proxy's own event with the proxy as sender.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.ComponentModel;
using System.Text;

#pragma warning disable S103 // Lines should not be too long

namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForExportProductViewModel : global::Eldeza.ProjectExplorer.ViewModels.IExportProductViewModel, global::System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Target of the settings method and both property reads.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.IExportProductViewModel __item0;
        
        /// <summary>
        /// Used only to hook the relay handler in the constructor.
        /// </summary>
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item1;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Handlers attached to the proxy live here, apart from the wrapped object's own event.
        /// </summary>
        private event System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        event System.ComponentModel.PropertyChangedEventHandler? System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.ExportProductViewModel.add_PropertyChanged";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                // A null handler prints as empty text after "value = ".
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Subscribers join the proxy's list, not the wrapped object's; they still hear
                    // its changes through the relay.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
                }
                catch (System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    // Bare throw keeps the original stack trace; no elapsed time is logged on
                    // failure.
                    throw;
                }

            }
            remove
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.ExportProductViewModel.remove_PropertyChanged";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing an absent handler or null changes nothing and does not throw.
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
        /// Passes this proxy as sender in place of the wrapped object and forwards the event args
        /// unchanged.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Null for either argument is refused by the guard calls; an object missing either
        /// interface makes one of the casts throw InvalidCastException.
        /// </summary>
        internal CallLoggerForExportProductViewModel(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = (global::Eldeza.ProjectExplorer.ViewModels.IExportProductViewModel)__value;
            this.__item1 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
            // After this line the wrapped object holds a reference back to the proxy through its
            // handler list.
            this.__item1.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }

        public void SaveDefaultUserSettings()
        {
            System.String methodName = "Eldeza.ProjectExplorer.ViewModels.ExportProductViewModel.SaveDefaultUserSettings";
            // Stays empty because the method has no parameters.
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
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.ExportProductViewModel.get_ProjectLocationSettingsViewModel";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The child view model is handed back unwrapped, so calls on it are not logged
                    // here.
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

        public System.Boolean AllSettingsCorrect
        {
            get
            {
                System.String methodName = "Eldeza.ProjectExplorer.ViewModels.ExportProductViewModel.get_AllSettingsCorrect";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read afresh from the wrapped object on each access; nothing is cached.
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
