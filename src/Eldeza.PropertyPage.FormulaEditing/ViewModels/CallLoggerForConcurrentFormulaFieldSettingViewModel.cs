/*
 * Wraps one view model so that each public or interface member called through the wrapper writes a
 * debug entry on entry and another on return, with argument text, return value and elapsed
 * milliseconds. A thrown exception is instead logged as a warning and rethrown. The constructor
 * casts the single object to five interfaces and keeps each cast in its own field. Each member
 * then forwards to the field whose interface it reads. Property-change notifications travel from
 * the wrapped object through one handler attached in the constructor, and the wrapper re-raises
 * them to its own subscribers. The constructor must finish before any member is used.
 */
namespace Eldeza.PropertyPage.FormulaEditing.ViewModels
{
    /// <summary>
    /// The debugger steps over this wrapper, so stepping into a member goes straight into the
    /// wrapped view model rather than through the logging code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentFormulaFieldSettingViewModel : global::Eldeza.PropertyPage.FormulaEditing.ViewModels.IConcurrentFormulaFieldSettingViewModel, global::Eldeza.PropertyPage.FormulaEditing.ViewModels.IConcurrentDependencySettingViewModel, global::Eldeza.Product.Gui.ViewModels.IConcurrentProductStructureViewModel, global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// The five fields below all refer to the same object, each typed as one interface. Every
        /// member is routed through the field whose interface declares it.
        /// </summary>
        private readonly global::Eldeza.PropertyPage.FormulaEditing.ViewModels.IConcurrentDependencySettingViewModel __item0;
        /// <summary>
        /// Holds the formula editing surface: the expression text, its selection and focus, the
        /// validity flag, the dependency list and its selection, every command except
        /// SetDependencyCommand, and the two void methods.
        /// </summary>
        private readonly global::Eldeza.PropertyPage.FormulaEditing.ViewModels.IConcurrentFormulaFieldSettingViewModel __item1;
        /// <summary>
        /// Read by SelectionChangedAsync alone. No property getter or setter of the wrapper goes
        /// through this field.
        /// </summary>
        private readonly global::Eldeza.Product.Gui.ViewModels.IConcurrentProductStructureViewModel __item2;
        /// <summary>
        /// Backs the two validation members, Error and the string indexer, which only read from it.
        /// </summary>
        private readonly global::System.ComponentModel.IDataErrorInfo __item3;
        /// <summary>
        /// Read only inside the constructor, where the forwarding handler is attached to it. No
        /// member forwards a call through it afterwards.
        /// </summary>
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item4;
        /// <summary>
        /// Set once in the constructor after its null check. Each call through the wrapper writes
        /// two entries with it: a Debug entry on entry, then either a Debug entry with the elapsed
        /// time or a Warning entry with the exception. For example, a successful SelectionStart
        /// read yields a call entry followed by a return entry that carries the offset.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// This is the backing field for the explicitly implemented event. Subscribers are stored
        /// here and never attached to the wrapped object, so they only receive what the forwarding
        /// handler re-raises.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
        /// <summary>
        /// Explicit interface implementation, so the event is reachable only through
        /// INotifyPropertyChanged, which is how WPF binding finds it.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            // Runs once for each handler added through INotifyPropertyChanged. The add is logged
            // and timed like any other member, and the handler joins the local invocation list
            // that the forwarding handler invokes.
            add
            {
                // The logged name uses the wrapped view model's type name rather than this class's
                // name, so log entries read as calls on the real view model.
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.add_PropertyChanged";
                // Collects the argument text for the call entry. Each parameter adds one segment
                // of the form type name, equals sign, value, ending in a space. A one-parameter
                // member therefore logs a single segment.
                var __arguments__ = new global::System.Text.StringBuilder();
                // Interpolating a delegate prints its type name, not the target method. The string
                // is built even when debug logging is disabled.
                __arguments__.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                // The call entry is written before the stopwatch starts, so the cost of logging
                // the arguments is not counted. It is also written before the handler is stored,
                // so it appears even if the add then fails.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                // ElapsedMilliseconds is a whole number that truncates, so an add that takes 0.4
                // ms is reported as 0 ms.
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                // The try block covers both the inner operation and the return entry. If writing
                // that return entry throws, the catch below logs that exception as a warning and
                // rethrows it, the same way it handles a failure of the wrapped call.
                try
                {
                    // Adding a handler only changes the local event; it is never passed on to the
                    // wrapped object.
                    this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    // The stopwatch is stopped before logging, so the time spent writing the log
                    // entry is not part of the reported elapsed time.
                    __stopwatch__.Stop();
                    // Only the elapsed time is logged here because an accessor has no return
                    // value. Members that return something use a template with an extra
                    // ReturnValue placeholder.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    // No elapsed time is logged on failure. The exception is passed as a
                    // destructured property so its details are kept in the log entry.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    // A bare throw rethrows the original exception with its stack trace intact, so
                    // callers see the same failure as without the wrapper.
                    throw;
                }
            }
            // Removes a handler from the wrapper's own invocation list only. The single
            // subscription on the wrapped object made in the constructor stays in place, so inner
            // notifications keep arriving. They simply reach no one once the list is empty.
            remove
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.remove_PropertyChanged";
                var __arguments__ = new global::System.Text.StringBuilder();
                // Every handler renders the same way here, so remove entries cannot be matched to
                // a particular add entry by their argument text.
                __arguments__.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added is a no-op for a C# event.
                    this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Attached to the wrapped object in the constructor, this handler is the only path by
        /// which property changes reach the wrapper's subscribers. Unlike every other member it
        /// writes no log entry, so notifications are not traced. The event arguments pass through
        /// unchanged, so listeners see whatever PropertyName the wrapped object reported. The
        /// handler runs on whichever thread raised the inner event, with no marshalling.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is replaced with this wrapper, so listeners bound to the wrapper see it
            // as the source rather than the inner object. The null-conditional call makes the
            // event a no-op when nobody has subscribed.
            this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }
        /// <summary>
        /// Takes one object and casts it to all five interfaces. If the object lacks any of them,
        /// the cast throws InvalidCastException and construction fails. The logger is assigned by
        /// then, but no subscription has been made yet.
        /// </summary>
        internal CallLoggerForConcurrentFormulaFieldSettingViewModel(object @__value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both guards run before any cast. Casting null does not throw, so without this check
            // a null value would only fail on first use, with a NullReferenceException.
            global::Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
            // The checks run in order. When both the value and the logger are null, the value is
            // the one reported, because the first guard throws before this one runs and before any
            // field is assigned.
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            // The logger is stored before the casts, but the constructor itself writes no log
            // entry. A failed construction therefore leaves nothing in the log.
            _logger = logger;
            // The casts run in this sequence, so an object that lacks several of the interfaces
            // fails on the first missing one. For example, an object that implements only the
            // formula field interface fails here, at the dependency setting cast.
            __item0 = (global::Eldeza.PropertyPage.FormulaEditing.ViewModels.IConcurrentDependencySettingViewModel)@__value;
            __item1 = (global::Eldeza.PropertyPage.FormulaEditing.ViewModels.IConcurrentFormulaFieldSettingViewModel)@__value;
            __item2 = (global::Eldeza.Product.Gui.ViewModels.IConcurrentProductStructureViewModel)@__value;
            __item3 = (global::System.ComponentModel.IDataErrorInfo)@__value;
            // INotifyPropertyChanged is cast last and used on the next statement. It is the only
            // one of the five fields that the constructor reads.
            __item4 = (global::System.ComponentModel.INotifyPropertyChanged)@__value;
            // Subscribes once to the wrapped object's notifications and re-raises them from this
            // wrapper. Through this handler the wrapped object keeps a reference to the wrapper.
            __item4.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }
        /// <summary>
        /// Explicit interface implementation: this method is callable only through
        /// IConcurrentProductStructureViewModel, not on the wrapper's own type.
        /// </summary>
        global::System.Threading.Tasks.Task global::Eldeza.Product.Gui.ViewModels.IConcurrentProductStructureViewModel.SelectionChangedAsync(global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<global::Eldeza.ModelsRepository.DataProvider.InstanceId> selectionsSet)
        {
            // Logged under the method's plain name without the interface prefix, even though the
            // wrapper implements it explicitly.
            var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.SelectionChangedAsync";
            var __arguments__ = new global::System.Text.StringBuilder();
            // The set is rendered by interpolation, which calls its ToString. How much of its
            // contents appears in the entry depends on that type's own ToString.
            __arguments__.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId> selectionsSet = {selectionsSet} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
            var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The elapsed time covers only the call up to the return of the Task, not its
                // completion. The logged return value is the Task object itself. A fault raised
                // inside the task after its first await does not reach this catch, so only
                // exceptions thrown synchronously are logged here.
                var __result__ = __item2.SelectionChangedAsync(selectionsSet);
                __stopwatch__.Stop();
                // A return entry is written as soon as the Task comes back. A log reader sees a
                // normal return here even when the task later faults or is cancelled.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                // The inner task is returned as is and not awaited. A caller that awaits this
                // method observes the inner result and any later fault directly, with no wrapper
                // frame in between.
                return __result__;
            }
            catch(global::System.Exception __ex__)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Forwarded to the formula field interface. Its argument is logged before the call so that
        /// it is recorded even if the call throws.
        /// </summary>
        public void AddDependencyToExpression(bool expressionWasFocused)
        {
            var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.AddDependencyToExpression";
            var __arguments__ = new global::System.Text.StringBuilder();
            // A bool is written as True or False, so a call with true logs the argument text bool
            // expressionWasFocused = True followed by a space.
            __arguments__.Append($"bool expressionWasFocused = {expressionWasFocused} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
            var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Routed through __item1 with the flag unchanged. The wrapper reads nothing back,
                // so any state the call changes in the wrapped object shows up only through later
                // reads or re-raised notifications.
                __item1.AddDependencyToExpression(expressionWasFocused);
                __stopwatch__.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
            }
            catch(global::System.Exception __ex__)
            {
                // The warning is written before the rethrow, so the exception appears in the log
                // even if a caller further up catches and ignores it.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Void, so its return entry carries only the elapsed time. The call is routed to __item1.
        /// </summary>
        public void CloseFunctionsWindow()
        {
            var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.CloseFunctionsWindow";
            var __arguments__ = new global::System.Text.StringBuilder();
            // The method takes no arguments, so the builder stays empty and the Arguments
            // placeholder is logged as an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
            var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item1.CloseFunctionsWindow();
                __stopwatch__.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
            }
            catch(global::System.Exception __ex__)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Read-only and routed to __item0. The returned collection is the reference the wrapped
        /// object handed back. Items added or removed through it, and its CollectionChanged events,
        /// bypass the wrapper and produce no entries.
        /// </summary>
        public global::System.Collections.ObjectModel.ObservableCollection<global::Eldeza.PropertyPage.FormulaEditing.ViewModels.PropertyDescriptionDataViewModel> Properties
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_Properties";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Properties is read through the dependency setting interface, not the formula
                    // field one. The logged ReturnValue is the collection reference, rendered
                    // however the logger formats collections.
                    var __result__ = __item0.Properties;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Both accessors go through __item0. A write followed by a read produces four debug
        /// entries: two for the set and two for the get.
        /// </summary>
        public global::Eldeza.PropertyPage.FormulaEditing.ViewModels.PropertyDescriptionDataViewModel SelectedProperty
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_SelectedProperty";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item0.SelectedProperty;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
            set
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.set_SelectedProperty";
                var __arguments__ = new global::System.Text.StringBuilder();
                // The type is annotated nullable, so null is a valid value and is logged as an
                // empty interpolation.
                __arguments__.Append($"Eldeza.PropertyPage.FormulaEditing.ViewModels.PropertyDescriptionDataViewModel? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The wrapper adds no change notification of its own. Any PropertyChanged
                    // raised by this assignment arrives through the forwarding handler.
                    __item0.SelectedProperty = value;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Read-only string routed to __item0. The returned text is logged in full on every read.
        /// </summary>
        public string ExpressionType
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_ExpressionType";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item0.ExpressionType;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item0, unlike the six other command properties, which use __item1. Only
        /// reading the property is logged. The ICommand is the instance the wrapped object
        /// returned, so Execute and CanExecute calls made on it by bindings go straight to it and
        /// produce no entries.
        /// </summary>
        public global::System.Windows.Input.ICommand SetDependencyCommand
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_SetDependencyCommand";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item0.SetDependencyCommand;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Both accessors use __item1, as do those of SelectionLength, IsExpressionFocused and
        /// Expression. The expression text and its selection state are therefore all read and
        /// written through the same interface.
        /// </summary>
        public int SelectionStart
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_SelectionStart";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.SelectionStart;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
            set
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.set_SelectionStart";
                var __arguments__ = new global::System.Text.StringBuilder();
                // The value is passed through unchanged. The wrapper applies no range check to the
                // selection offset or length.
                __arguments__.Append($"int value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item1.SelectionStart = value;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Read and written through __item1. Start and length are separate properties, so setting a
        /// selection takes two writes and logs four entries, and no single entry shows both values
        /// together.
        /// </summary>
        public int SelectionLength
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_SelectionLength";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.SelectionLength;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
            set
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.set_SelectionLength";
                var __arguments__ = new global::System.Text.StringBuilder();
                // An int is written in plain decimal form, so setting a length of 5 logs int value
                // = 5 followed by a space.
                __arguments__.Append($"int value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item1.SelectionLength = value;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item1 in both directions. The setter passes the flag on unchanged, and a
        /// later read reports whatever the wrapped object then holds.
        /// </summary>
        public bool IsExpressionFocused
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_IsExpressionFocused";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.IsExpressionFocused;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
            set
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.set_IsExpressionFocused";
                var __arguments__ = new global::System.Text.StringBuilder();
                __arguments__.Append($"bool value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item1.IsExpressionFocused = value;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Both accessors use __item1.
        /// </summary>
        public string Expression
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_Expression";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The full expression text is logged as the return value on every read. A long
                    // formula therefore produces an equally long debug entry each time a binding
                    // reads it.
                    var __result__ = __item1.Expression;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
            set
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.set_Expression";
                var __arguments__ = new global::System.Text.StringBuilder();
                // Expression may be set to null. Interpolation logs null as nothing after the
                // equals sign.
                __arguments__.Append($"string? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Any validation of the new expression happens in the wrapped view model. Its
                    // errors surface through Error and the indexer below, not here.
                    __item1.Expression = value;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Readable and writable through __item1. The getter entries record the flag as the wrapped
        /// object reports it, and together with the set entries they trace how it changed over
        /// time.
        /// </summary>
        public bool IsFormulaValid
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_IsFormulaValid";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.IsFormulaValid;
                    // The flag appears as True or False in the ReturnValue of this entry.
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
            set
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.set_IsFormulaValid";
                var __arguments__ = new global::System.Text.StringBuilder();
                __arguments__.Append($"bool value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The flag is writable from outside and is stored by the wrapped view model as
                    // given.
                    __item1.IsFormulaValid = value;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item1, while the similar Properties collection is routed to __item0. As with
        /// Properties, the returned collection is the reference from the wrapped object, so changes
        /// made through it are not logged.
        /// </summary>
        public global::System.Collections.ObjectModel.ObservableCollection<global::Eldeza.PropertyPage.FormulaEditing.ViewModels.PropertyDescriptionDataViewModel> Dependencies
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_Dependencies";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.Dependencies;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Both accessors use __item1. The setter's argument text comes from the item's ToString,
        /// and a null value leaves nothing after the equals sign.
        /// </summary>
        public global::Eldeza.PropertyPage.FormulaEditing.ViewModels.PropertyDescriptionDataViewModel SelectedDependency
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_SelectedDependency";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.SelectedDependency;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
            set
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.set_SelectedDependency";
                var __arguments__ = new global::System.Text.StringBuilder();
                __arguments__.Append($"Eldeza.PropertyPage.FormulaEditing.ViewModels.PropertyDescriptionDataViewModel? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    __item1.SelectedDependency = value;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __stopwatch__.ElapsedMilliseconds);
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item1, like the next four command properties. Each read writes its own pair
        /// of entries, even when the same command instance comes back every time.
        /// </summary>
        public global::System.Windows.Input.ICommand AddDependencyCommand
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_AddDependencyCommand";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.AddDependencyCommand;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item1. The logged ReturnValue is the command object as the logger renders
        /// it.
        /// </summary>
        public global::System.Windows.Input.ICommand RemoveDependencyCommand
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_RemoveDependencyCommand";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.RemoveDependencyCommand;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item1. A binding that reads the property once and keeps the instance
        /// produces no further entries when the command later runs.
        /// </summary>
        public global::System.Windows.Input.ICommand ClearDependencyCommand
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_ClearDependencyCommand";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.ClearDependencyCommand;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item1. Like the other command getters, it logs only the read, not any later
        /// use of the command.
        /// </summary>
        public global::System.Windows.Input.ICommand ClearPropertyCommand
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_ClearPropertyCommand";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.ClearPropertyCommand;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item1. Running the command after reading it goes straight to the returned
        /// instance, so a formula check itself leaves no entry here.
        /// </summary>
        public global::System.Windows.Input.ICommand CheckFormulaCommand
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_CheckFormulaCommand";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.CheckFormulaCommand;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item1. Only the read is timed, so the elapsed time covers fetching the
        /// command, not showing any list.
        /// </summary>
        public global::System.Windows.Input.ICommand ShowFunctionsListCommand
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_ShowFunctionsListCommand";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item1.ShowFunctionsListCommand;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Read through the product structure interface, the same one that SelectionChangedAsync
        /// uses.
        /// </summary>
        public global::Eldeza.Product.Gui.ViewModels.ProductStructureItem ProductItemViewModel
        {
            // The value is read from __item0.
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_ProductItemViewModel";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item0.ProductItemViewModel;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Read-only and routed to __item0. The wrapper offers no setter, so the mode cannot be
        /// changed through it.
        /// </summary>
        public global::Eldeza.WPF.Controls.MultiSelectTreeView.SelectionMode SelectionMode
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_SelectionMode";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item0.SelectionMode;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item0. The provider is returned as the instance the wrapped object gave, so
        /// calls made on it later are not logged.
        /// </summary>
        public global::Eldeza.Windows.Input.TreeViewItem.IFilterProvider FilterProvider
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_FilterProvider";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item0.FilterProvider;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Routed to __item0. As with FilterProvider, only this read is logged, and later use of
        /// the returned provider bypasses the wrapper.
        /// </summary>
        public global::Eldeza.WPF.Controls.MultiSelectTreeView.IContextMenuProvider ContextMenuProvider
        {
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_ContextMenuProvider";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item0.ContextMenuProvider;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Part of IDataErrorInfo. Every read is logged, so frequent validation queries produce a
        /// log entry each time.
        /// </summary>
        public string Error
        {
            // Routed to __item3. By the IDataErrorInfo convention, a null or empty string means
            // the object as a whole has no error. The wrapper passes back whatever it receives
            // unchanged.
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_Error";
                var __arguments__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = __item3.Error;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// WPF validation queries this indexer for each bound property. Every query is logged with
        /// its column name, which can make the debug log large.
        /// </summary>
        public string this[string columnName]
        {
            // Logged under get_Item, the name C# gives an indexer's getter by default.
            get
            {
                var __methodName__ = "Eldeza.PropertyPage.FormulaEditing.ViewModels.ConcurrentFormulaFieldSettingViewModel.get_Item";
                var __arguments__ = new global::System.Text.StringBuilder();
                // A null column name leaves nothing after the equals sign and is passed on to
                // __item3 unchanged.
                __arguments__.Append($"string columnName = {columnName} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The @ prefix is a verbatim identifier and refers to the same parameter,
                    // columnName.
                    var __result__ = __item3[@columnName];
                    __stopwatch__.Stop();
                    // The error text is logged as the return value. Each query that reports a
                    // message leaves that message in the debug log, next to the column name from
                    // the call entry.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
    }
}
