#pragma warning disable

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Input;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import
{
    /// <summary>
    /// The attribute names the concrete view model type and the same four interfaces the class
    /// implements. Callers reach the wrapper only through those interfaces, because the class is
    /// internal and sealed and its events are implemented explicitly.
    /// </summary>
    [InterceptorProxyClass(typeof(IfcImportMaskEditorViewModel), typeof(IDataErrorInfo), typeof(IIfcImportMaskEditorViewModel), typeof(IIfcMaskEditorViewModel), typeof(INotifyPropertyChanged))]
    [System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForIfcImportMaskEditorViewModel : global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IIfcImportMaskEditorViewModel, global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskEditorViewModel, global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// After construction these four fields refer to the same object, each typed as one
        /// interface. Every member reads from the field whose interface declares it: __item0 serves
        /// validation, __item1 serves the import-specific members, __item2 serves the shared editor
        /// members and events, and __item3 serves property change notification.
        /// </summary>
        private readonly global::System.ComponentModel.IDataErrorInfo __item0;
        private readonly global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IIfcImportMaskEditorViewModel __item1;
        private readonly global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskEditorViewModel __item2;
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item3;
        /// <summary>
        /// Every member writes its entry, exit and failure entries to this logger, which is fixed
        /// in the constructor.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Holds the wrapper's own subscribers for MaskUpdateRequested. Only the logged add and
        /// remove below change it, and only the forwarding handler raises it.
        /// </summary>
        private event global::System.EventHandler Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_MaskUpdateRequested;

        /// <summary>
        /// Implemented explicitly, so subscribers must go through the interface. Subscribing here
        /// never touches the inner object's event. The inner event already has exactly one
        /// subscriber, this wrapper's forwarding handler, which was attached in the constructor.
        /// </summary>
        event global::System.EventHandler global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskEditorViewModel.MaskUpdateRequested
        {
            add
            {
                // The logged method name uses the wrapped view model's type and the add_ accessor
                // name, not the wrapper's. Log entries therefore read as calls on the view model.
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.add_MaskUpdateRequested";

                // The arguments text is each parameter's type, name and interpolated value, each
                // followed by a space. A delegate interpolates as its type name, and a null value
                // interpolates as nothing, which gives "value =  ".
                StringBuilder argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"System.EventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                // The stopwatch starts after the entry log, so the time spent formatting and
                // writing that entry is not counted.
                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Adding a null handler leaves the invocation list unchanged. Adding the same
                    // handler twice makes it run twice on each raise.
                    Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_MaskUpdateRequested += value;
                    stopwatch.Stop();
                    // ElapsedMilliseconds is truncated to whole milliseconds, so an accessor that
                    // finishes in under a millisecond logs 0.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    // On failure no "returns" entry is written. The bare throw rethrows the same
                    // exception with its original stack trace, so logging does not change what the
                    // caller catches.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }

            remove
            {
                // Same logging pattern as add, with the remove_ name.
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.remove_MaskUpdateRequested";

                StringBuilder argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"System.EventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Removing a handler that was never added is a no-op. If the same handler was
                    // added twice, one removal takes out only its last occurrence, so it still
                    // runs once.
                    Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_MaskUpdateRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwards the inner object's MaskUpdateRequested by raising the wrapper's own event. The
        /// sender is replaced with this wrapper, and the EventArgs are passed on unchanged. With no
        /// subscribers the null-conditional invoke does nothing. Raising is not logged.
        /// </summary>
        private void Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_MaskUpdateRequested(object sender, global::System.EventArgs e)
        {
            Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_MaskUpdateRequested?.Invoke(this, e);
        }

        /// <summary>
        /// Backing event for DependencyInserted. Its payload type is the dependency substring that
        /// the inner object raised it with.
        /// </summary>
        private event global::System.EventHandler<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependencySubstring> Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_DependencyInserted;

        /// <summary>
        /// Explicit implementation of DependencyInserted, with logging. Its accessors modify only
        /// the private backing event.
        /// </summary>
        event global::System.EventHandler<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependencySubstring> global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskEditorViewModel.DependencyInserted
        {
            add
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.add_DependencyInserted";

                StringBuilder argumentsBuilder = new StringBuilder();
                // The full generic handler type is written into the arguments text, so the entry
                // shows which event's subscription changed.
                argumentsBuilder.Append($"System.EventHandler<Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependencySubstring>? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // A subscription made here takes effect for the next time the inner object
                    // raises DependencyInserted, because the constructor's forwarding handler
                    // reads this list at raise time.
                    Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_DependencyInserted += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }

            remove
            {
                // Same pattern as the add accessor, under the remove_DependencyInserted name.
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.remove_DependencyInserted";

                StringBuilder argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"System.EventHandler<Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependencySubstring>? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Unsubscribing only removes the handler from the wrapper's list. The wrapper
                    // itself stays subscribed to the inner object.
                    Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_DependencyInserted -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes the inner object's substring payload through unchanged, with this wrapper as
        /// sender.
        /// </summary>
        private void Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_DependencyInserted(object sender, global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependencySubstring e)
        {
            Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_DependencyInserted?.Invoke(this, e);
        }

        /// <summary>
        /// Backing event for FunctionInserted. Its string payload is whatever text the inner object
        /// raises.
        /// </summary>
        private event global::System.EventHandler<string> Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionInserted;

        /// <summary>
        /// Explicit, logged implementation of FunctionInserted. It follows the same add/remove
        /// pattern as the other events.
        /// </summary>
        event global::System.EventHandler<string> global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskEditorViewModel.FunctionInserted
        {
            add
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.add_FunctionInserted";

                StringBuilder argumentsBuilder = new StringBuilder();
                // The entry shows the handler's type name, or nothing when value is null.
                argumentsBuilder.Append($"System.EventHandler<string>? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Field-like event combination, so a handler added here runs after any
                    // handlers already in the list.
                    Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionInserted += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }

            remove
            {
                // Remove counterpart, logged under remove_FunctionInserted.
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.remove_FunctionInserted";

                StringBuilder argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"System.EventHandler<string>? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Leaves the list unchanged when value is null or was never added.
                    Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionInserted -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Re-raises FunctionInserted with the same string and the wrapper as sender. A null string
        /// from the inner object is passed on as null.
        /// </summary>
        private void Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_FunctionInserted(object sender, string e)
        {
            Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionInserted?.Invoke(this, e);
        }

        /// <summary>
        /// Backing event for FunctionsListRequested, which carries plain EventArgs.
        /// </summary>
        private event global::System.EventHandler Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionsListRequested;

        /// <summary>
        /// Explicit, logged implementation of FunctionsListRequested.
        /// </summary>
        event global::System.EventHandler global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskEditorViewModel.FunctionsListRequested
        {
            add
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.add_FunctionsListRequested";

                StringBuilder argumentsBuilder = new StringBuilder();
                // The arguments text records only the handler's type, not its target method.
                argumentsBuilder.Append($"System.EventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Only the wrapper's private list changes here. The inner object's event still
                    // has the single forwarding handler.
                    Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionsListRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }

            remove
            {
                // Remove counterpart, logged under remove_FunctionsListRequested.
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.remove_FunctionsListRequested";

                StringBuilder argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"System.EventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // A handler added twice needs two removals to stop receiving the event.
                    Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionsListRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwards FunctionsListRequested with the wrapper as sender and the original EventArgs.
        /// </summary>
        private void Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_FunctionsListRequested(object sender, global::System.EventArgs e)
        {
            Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_FunctionsListRequested?.Invoke(this, e);
        }

        /// <summary>
        /// Backing event for PropertyChanged. The inner object's notifications reach it through
        /// __item3.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        /// <summary>
        /// Explicit INotifyPropertyChanged implementation, so bindings that subscribe to the
        /// wrapper get logged subscriptions and forwarded notifications.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.add_PropertyChanged";

                StringBuilder argumentsBuilder = new StringBuilder();
                // Logged like every other accessor. Each binding that subscribes adds two Debug
                // entries.
                argumentsBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Subscribers are held by the wrapper, and the inner object holds only the
                    // wrapper's handler.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }

            remove
            {
                // Remove counterpart, logged under remove_PropertyChanged.
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.remove_PropertyChanged";

                StringBuilder argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Removing leaves the inner subscription in place, so later inner
                    // notifications still reach the forwarding handler, which then finds fewer or
                    // no subscribers.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Re-raises with the wrapper as sender. The PropertyChangedEventArgs instance is passed on
        /// unchanged, so its PropertyName reaches subscribers as the inner object set it.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Takes the inner object as a plain object and casts it to each interface. If the object
        /// lacks any of the four interfaces, an InvalidCastException is thrown and no wrapper is
        /// produced.
        /// </summary>
        internal CallLoggerForIfcImportMaskEditorViewModel(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both checks must run before the casts. Casting null to an interface succeeds, so
            // without them a null __value would get past the casts and fail only at the first
            // event subscription.
            global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Guard.ThrowIf.Argument.IsNull(logger, "logger");

            // The logger is stored first, but construction itself writes no log entries.
            this._logger = logger;
            // Four separate casts of the same reference. The fields differ only in static type,
            // and no copy of the object is made.
            this.__item0 = (global::System.ComponentModel.IDataErrorInfo)__value;
            this.__item1 = (global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IIfcImportMaskEditorViewModel)__value;
            this.__item2 = (global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskEditorViewModel)__value;
            this.__item3 = (global::System.ComponentModel.INotifyPropertyChanged)__value;

            // Subscriptions happen last, after every field is set, so a handler never runs against
            // an unset field. The inner object then holds delegates to this wrapper for as long as
            // those subscriptions remain.
            __item2.MaskUpdateRequested += new global::System.EventHandler(Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_MaskUpdateRequested);
            __item2.DependencyInserted += new global::System.EventHandler<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskDependencySubstring>(Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_DependencyInserted);
            __item2.FunctionInserted += new global::System.EventHandler<string>(Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_FunctionInserted);
            __item2.FunctionsListRequested += new global::System.EventHandler(Eldeza_IfcMapping_Visualization_Implementation_MaskEditing_IIfcMaskEditorViewModel_EventHandler_FunctionsListRequested);
            // PropertyChanged is subscribed through __item3, while the four editor events go
            // through __item2.
            __item3.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }

        /// <summary>
        /// Logged pass-through to the shared editor interface. The substrings list appears in the
        /// entry as whatever its ToString gives, and the flag as True or False. For example, with
        /// the flag false the arguments text ends "bool invalidSubstringsAreMet = False ".
        /// </summary>
        public void UpdateMask(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskSubstring> substrings, bool invalidSubstringsAreMet)
        {
            const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.UpdateMask";

            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskSubstring> substrings = {substrings} ");
            argumentsBuilder.Append($"bool invalidSubstringsAreMet = {invalidSubstringsAreMet} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // The same list reference and flag are handed to the inner object. The wrapper
                // neither validates nor copies them.
                __item2.UpdateMask(substrings, invalidSubstringsAreMet);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Takes no parameters, so the entry logs an empty Arguments string.
        /// </summary>
        public void MaskIsChanged()
        {
            const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.MaskIsChanged";

            StringBuilder argumentsBuilder = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // Any events the inner object raises during this call are forwarded through the
                // handlers before the "returns" entry is written.
                __item2.MaskIsChanged();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards the function name unchanged. A null name shows in the entry as "string
        /// functionName =  " and still reaches the inner object.
        /// </summary>
        public void InsertFunction(string functionName)
        {
            const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.InsertFunction";

            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"string functionName = {functionName} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // If the inner object raises FunctionInserted here, wrapper subscribers receive it
                // while this call is still in progress.
                __item2.InsertFunction(functionName);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// IDataErrorInfo's object-level error text, read from __item0. The result is written into
        /// the exit entry as ReturnValue.
        /// </summary>
        public string Error
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_Error";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // The value is read once and returned as is. The wrapper does not cache it, so
                    // every binding read reaches the inner object again.
                    string result = __item0.Error;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// IDataErrorInfo's per-property error text. The log uses the get_Item name, and the
        /// requested column name appears in the arguments text.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_Item";

                StringBuilder argumentsBuilder = new StringBuilder();
                argumentsBuilder.Append($"string columnName = {columnName} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // The column name is passed through unchanged, including null or a name the
                    // inner object does not know. Whatever the inner object returns or throws for
                    // it is returned or rethrown here.
                    string result = __item0[columnName];
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Import-specific member, so it is read through __item1 rather than the shared editor
        /// interface.
        /// </summary>
        public global::Eldeza.IfcMapping.IfcMappingPropertyImportMask CurrentMask
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_CurrentMask";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // The mask object itself is returned, not a copy. The exit entry records its
                    // ToString text.
                    global::Eldeza.IfcMapping.IfcMappingPropertyImportMask result = __item1.CurrentMask;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Also import-specific and read through __item1. The returned list is the inner object's
        /// own instance.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskDependencyViewModel> Dependencies
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_Dependencies";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskDependencyViewModel> result = __item1.Dependencies;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Shared editor member, read through __item2 on every access.
        /// </summary>
        public global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskEditorContext CurrentContext
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_CurrentContext";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskEditorContext result = __item2.CurrentContext;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the inner object's current substrings list reference. Because the wrapper keeps
        /// no copy, a later UpdateMask on the inner object shows up on the next read.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskSubstring> MaskSubstrings
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_MaskSubstrings";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IIfcMaskSubstring> result = __item2.MaskSubstrings;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Read live on each access, so it reflects the inner object's state at that moment. For a
        /// boolean the exit entry shows True or False.
        /// </summary>
        public bool IsMaskValid
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_IsMaskValid";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Any exception from the inner getter is logged as a Warning and rethrown, so
                    // a binding sees the same failure it would get without the wrapper.
                    bool result = __item2.IsMaskValid;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarded and logged like the other getters. Each read adds two Debug entries.
        /// </summary>
        public bool IsEditingSupported
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_IsEditingSupported";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    bool result = __item2.IsEditingSupported;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// The inner command object is returned directly. Only fetching it is logged, and executing
        /// the command or querying whether it can run goes straight to the inner command without
        /// any logging.
        /// </summary>
        public global::System.Windows.Input.ICommand AddDependencyCommand
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_AddDependencyCommand";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // A null command from the inner object is returned as null.
                    global::System.Windows.Input.ICommand result = __item2.AddDependencyCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same forwarding as AddDependencyCommand, so only the getter call appears in the log.
        /// </summary>
        public global::System.Windows.Input.ICommand RemoveDependencyCommand
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_RemoveDependencyCommand";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    global::System.Windows.Input.ICommand result = __item2.RemoveDependencyCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the inner command object, and its execution is not timed or logged by the
        /// wrapper.
        /// </summary>
        public global::System.Windows.Input.ICommand CheckMaskCommand
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_CheckMaskCommand";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    global::System.Windows.Input.ICommand result = __item2.CheckMaskCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the inner object's command unchanged. Any FunctionsListRequested it causes
        /// reaches subscribers through the forwarding handler with the wrapper as sender.
        /// </summary>
        public global::System.Windows.Input.ICommand ShowFunctionsListCommand
        {
            get
            {
                const string methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IfcImportMaskEditorViewModel.get_ShowFunctionsListCommand";

                StringBuilder argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    global::System.Windows.Input.ICommand result = __item2.ShowFunctionsListCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
