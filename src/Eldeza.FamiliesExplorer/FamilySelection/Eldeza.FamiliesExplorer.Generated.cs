/*
 * Logging decorators for the family-selection interfaces. Each class holds the real implementation
 * and a logger, and it forwards every member call to that implementation unchanged. Around each
 * forwarded call the same steps run: a Debug entry line with the implementation member name and
 * its arguments, a Stopwatch started just before the call, and a Debug exit line with the result
 * and the elapsed milliseconds. If the call throws, a Warning carrying the exception is written
 * instead, and the exception is rethrown. The select-family wrapper also relays PropertyChanged
 * from the inner object, so listeners on the wrapper receive its notifications.
 */
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;

namespace Eldeza.FamiliesExplorer.FamilySelection
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
    /// member lands in the wrapped implementation instead of the logging code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForAddLinkedObjectPropertyViewModel : global::Eldeza.FamiliesExplorer.FamilySelection.IAddLinkedObjectPropertyViewModel
    {
        /// <summary>
        /// The wrapped implementation. Every member below reads or writes through it and adds only
        /// logging, so behaviour changes belong in the implementation, not here.
        /// </summary>
        private readonly global::Eldeza.FamiliesExplorer.FamilySelection.IAddLinkedObjectPropertyViewModel __item0;

        /// <summary>
        /// Receives the Debug entry and exit lines and the Warning on failure for every member of
        /// this wrapper.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Internal, so only code in this assembly can create the wrapper. It is given an
        /// implementation that already exists and the logger to write to.
        /// </summary>
        internal CallLoggerForAddLinkedObjectPropertyViewModel(global::Eldeza.FamiliesExplorer.FamilySelection.IAddLinkedObjectPropertyViewModel __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments go through the null guard before any field is assigned. The second
            // argument is the parameter name as it is written in this signature.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// The collection instance is returned as it is. Callers who add or remove items change the
        /// implementation's own collection, and only the property read itself is logged, not later
        /// changes to the collection.
        /// </summary>
        public global::System.Collections.ObjectModel.ObservableCollection<global::Eldeza.FamiliesExplorer.PropertyInHierarchyData> PropertyDatas
        {
            get
            {
                // The logged name is the implementation's member, written with its get_ or set_
                // accessor name. This lets a log line be matched to the concrete class even though
                // the wrapper is typed by its interface.
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.get_PropertyDatas";
                // Getters take no arguments, so the builder stays empty and the entry line logs an
                // empty Arguments value.
                var __argumentsBuilder = new StringBuilder();
                // The entry line is written before the stopwatch starts, so the cost of logging it
                // is not included in the measured time.
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.PropertyDatas;
                    // The stopwatch is stopped only on the success path. When the inner getter
                    // throws, no elapsed time is logged, only the exception.
                    __stopwatch.Stop();
                    // The result object itself is passed to the logger as ReturnValue. How it is
                    // rendered depends on the logger, not on this code.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    // In message-template syntax the @ prefix asks for the exception to be
                    // captured as a structured object instead of plain text.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see exactly what the implementation threw. The Warning line is the
                    // only thing the wrapper adds.
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads and writes are forwarded separately, so a read followed by a write produces two
        /// independent entry and exit pairs in the log.
        /// </summary>
        public global::Eldeza.FamiliesExplorer.PropertyInHierarchyData SelectedData
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.get_SelectedData";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.SelectedData;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }

            set
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.set_SelectedData";
                var __argumentsBuilder = new StringBuilder();
                // The incoming value is logged as text. For example, a value whose ToString gives
                // Row 3 produces the Arguments text
                // "Eldeza.FamiliesExplorer.PropertyInHierarchyData? value = Row 3 " with a
                // trailing space. A null value interpolates as empty text, and the ? is only part
                // of the string.
                __argumentsBuilder.Append($"Eldeza.FamiliesExplorer.PropertyInHierarchyData? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // The value is passed on unchanged, null included. This wrapper adds no checks
                    // of its own.
                    __item0.SelectedData = value;
                    __stopwatch.Stop();
                    // Setters have no result, so the exit line uses a template without ReturnValue
                    // and records only the elapsed milliseconds.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodFullName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// The read-only list returned here is the same instance the implementation provides; the
        /// wrapper does not copy it.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem> OptionsWithIdProperties
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.get_OptionsWithIdProperties";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Any cost of building the list inside the implementation is part of the time
                    // measured for this getter.
                    var __result = __item0.OptionsWithIdProperties;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same forwarding pattern as SelectedData: one logged getter and one logged setter over
        /// the implementation's property.
        /// </summary>
        public global::Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem SelectedProperty
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.get_SelectedProperty";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.SelectedProperty;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }

            set
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.set_SelectedProperty";
                var __argumentsBuilder = new StringBuilder();
                // A tree item whose type does not override ToString is logged by its type name,
                // because interpolation falls back to object.ToString.
                __argumentsBuilder.Append($"Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    __item0.SelectedProperty = value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodFullName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// A plain string property, so its log entries show the text value directly.
        /// </summary>
        public string Filter
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.get_Filter";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.Filter;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }

            set
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.set_Filter";
                var __argumentsBuilder = new StringBuilder();
                // Worked example: setting Filter to "wall" logs Arguments as "string value = wall
                // " with a trailing space, and setting it to null logs "string value =  ".
                __argumentsBuilder.Append($"string value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    __item0.Filter = value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodFullName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Command getters return the implementation's command object. Execute and CanExecute are
        /// then called on that object directly, so running the command is not logged here, only
        /// fetching it.
        /// </summary>
        public global::System.Windows.Input.ICommand MoveUpCommand
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.get_MoveUpCommand";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.MoveUpCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same as MoveUpCommand: only fetching the command is logged.
        /// </summary>
        public global::System.Windows.Input.ICommand MoveDownCommand
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.get_MoveDownCommand";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.MoveDownCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// RemoveCommand follows the same rule, because the returned object is the implementation's
        /// own command, not a wrapped one.
        /// </summary>
        public global::System.Windows.Input.ICommand RemoveCommand
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.AddLinkedObjectPropertyViewModel.get_RemoveCommand";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.RemoveCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }
    }
}

namespace Eldeza.FamiliesExplorer.FamilySelection
{
    /// <summary>
    /// Wraps the family-facade selector, whose TrySelect uses the try pattern with an out
    /// parameter.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForFamilyFacadeSelector : global::Eldeza.FamiliesExplorer.Interfaces.IFamilyFacadeSelector
    {
        /// <summary>
        /// The selector that actually does the selection; this class only logs around it.
        /// </summary>
        private readonly global::Eldeza.FamiliesExplorer.Interfaces.IFamilyFacadeSelector __item0;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForFamilyFacadeSelector(global::Eldeza.FamiliesExplorer.Interfaces.IFamilyFacadeSelector __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// The out parameter is passed straight to the implementation, so the caller's variable is
        /// assigned by the inner TrySelect. MaybeNullWhen(false) tells nullable analysis that the
        /// value may be null whenever false is returned.
        /// </summary>
        public bool TrySelect([global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData familyFacadeData)
        {
            var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.FamilyFacadeSelector.TrySelect";
            var __argumentsBuilder = new StringBuilder();
            // There are no input arguments, and the out value does not exist yet, so the entry
            // line logs an empty Arguments string.
            _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item0.TrySelect(out familyFacadeData);
                __stopwatch.Stop();
                // Only the boolean outcome is logged; the facade data written to the out parameter
                // does not appear. For example, a call that returns false logs ReturnValue false,
                // and the caller should then treat familyFacadeData as possibly null.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                // When the inner call throws, the exception propagates through the rethrow and the
                // caller's TrySelect call never completes normally.
                _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                throw;
            }
        }
    }
}

namespace Eldeza.FamiliesExplorer.FamilySelection
{
    /// <summary>
    /// Implements both ISelectFamilyViewModel and INotifyPropertyChanged so bindings can watch for
    /// changes through the wrapper. Unlike the other wrappers, it keeps the inner object twice,
    /// once typed as each interface.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForSelectFamilyViewModel : global::Eldeza.FamiliesExplorer.FamilySelection.ISelectFamilyViewModel, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Inner object typed as INotifyPropertyChanged. It is used only in the constructor, to
        /// subscribe the relay handler.
        /// </summary>
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item0;

        /// <summary>
        /// The same inner object typed as ISelectFamilyViewModel. Every property below is forwarded
        /// through it.
        /// </summary>
        private readonly global::Eldeza.FamiliesExplorer.FamilySelection.ISelectFamilyViewModel __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Backing delegate for handlers attached to the wrapper. The explicit event below adds and
        /// removes handlers here, not on the inner object.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        /// <summary>
        /// As an explicit interface implementation, this event is reachable only through an
        /// INotifyPropertyChanged reference, which is the interface WPF binding listens on.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.add_PropertyChanged";
                var __argumentsBuilder = new StringBuilder();
                // Logs the handler being attached. A delegate interpolates as its type name, so
                // the entry shows the handler's type, not its target.
                __argumentsBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Handlers combine on the wrapper's own event. The inner object keeps the
                    // single relay subscription made in the constructor, however many listeners
                    // attach here.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodFullName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }

            remove
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.remove_PropertyChanged";
                var __argumentsBuilder = new StringBuilder();
                __argumentsBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // As with any delegate removal, removing a handler that was never added leaves
                    // the event unchanged, and the call is still logged.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodFullName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs when the inner object raises PropertyChanged and raises the event again with the
        /// wrapper as sender. The original event args are kept, so the property name passes through
        /// unchanged.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The null-conditional call makes the relay do nothing while no handler is attached to
            // the wrapper.
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Takes object instead of a typed parameter because one instance must satisfy two
        /// interfaces at once. The casts below throw InvalidCastException if it lacks either one.
        /// </summary>
        internal CallLoggerForSelectFamilyViewModel(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
            __item1 = (global::Eldeza.FamiliesExplorer.FamilySelection.ISelectFamilyViewModel)__value;
            // The relay is subscribed last, after both fields are set, and exactly once per
            // wrapper. Unlike the accessors, this subscription is not logged.
            __item0.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        }

        /// <summary>
        /// Getter only. The list instance comes straight from the implementation.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem> Families
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.get_Families";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item1.Families;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// A value set through the wrapper reaches the inner object. If that object then raises
        /// PropertyChanged, the relay above passes it on to the wrapper's listeners.
        /// </summary>
        public global::Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem SelectedItem
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.get_SelectedItem";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item1.SelectedItem;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }

            set
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.set_SelectedItem";
                var __argumentsBuilder = new StringBuilder();
                __argumentsBuilder.Append($"Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    __item1.SelectedItem = value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodFullName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Logged in the same way as Filter on the linked-property wrapper.
        /// </summary>
        public string RepositoryFilter
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.get_RepositoryFilter";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item1.RepositoryFilter;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }

            set
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.set_RepositoryFilter";
                var __argumentsBuilder = new StringBuilder();
                // For example, setting RepositoryFilter to "abc" logs Arguments as "string value =
                // abc ".
                __argumentsBuilder.Append($"string value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    __item1.RepositoryFilter = value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodFullName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Read-only. When the implementation returns null, ReturnValue is logged as null and null
        /// is returned to the caller.
        /// </summary>
        public global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData SelectedFamilyFacadeData
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.get_SelectedFamilyFacadeData";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item1.SelectedFamilyFacadeData;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Boolean getter. The exit line records true or false together with the timing.
        /// </summary>
        public bool IsSelectedItemEnabled
        {
            get
            {
                var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectFamilyViewModel.get_IsSelectedItemEnabled";
                var __argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item1.IsSelectedItemEnabled;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                    throw;
                }
            }
        }
    }
}

namespace Eldeza.FamiliesExplorer.FamilySelection
{
    /// <summary>
    /// Wraps the factory that creates select-guaranteed-or-any family view models. The view model
    /// it creates is returned as the factory built it, so later calls on that view model are not
    /// logged by this class.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForSelectGuaranteedOrAnyFamilyViewModelFactory : global::Eldeza.FamiliesExplorer.FamilySelection.ISelectGuaranteedOrAnyFamilyViewModelFactory
    {
        private readonly global::Eldeza.FamiliesExplorer.FamilySelection.ISelectGuaranteedOrAnyFamilyViewModelFactory __item0;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForSelectGuaranteedOrAnyFamilyViewModelFactory(global::Eldeza.FamiliesExplorer.FamilySelection.ISelectGuaranteedOrAnyFamilyViewModelFactory __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// All five arguments are forwarded in their declared order. Each one is logged with its
        /// declared type text before the call is made.
        /// </summary>
        public global::Eldeza.FamiliesExplorer.FamilySelection.ISelectGuaranteedOrAnyFamilyViewModel Create(global::System.Func<global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>> familiesProvider, global::Eldeza.FamiliesExplorer.IFamilyAllowabilityFilter familyFilter, global::System.Windows.Input.ICommand doubleClickCommand, global::System.Action<global::Eldeza.ModelsRepository.DataProvider.FamilyLocationInHierarchy> addPropertyWithFamilyLocation, global::System.Action<global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.FamiliesExplorer.PropertyInHierarchyData>> addNestedProperty)
        {
            var __methodFullName = "Eldeza.FamiliesExplorer.FamilySelection.SelectGuaranteedOrAnyFamilyViewModelFactory.Create";
            var __argumentsBuilder = new StringBuilder();
            // Delegate arguments interpolate through object.ToString, so the log shows the
            // delegate's type, not the method it points to.
            __argumentsBuilder.Append($"System.Func<System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>> familiesProvider = {familiesProvider} ");
            __argumentsBuilder.Append($"Eldeza.FamiliesExplorer.IFamilyAllowabilityFilter familyFilter = {familyFilter} ");
            // A null callback is passed through and appears as empty text after the equals sign.
            // The ? marks in these strings are only text.
            __argumentsBuilder.Append($"System.Windows.Input.ICommand? doubleClickCommand = {doubleClickCommand} ");
            __argumentsBuilder.Append($"System.Action<Eldeza.ModelsRepository.DataProvider.FamilyLocationInHierarchy>? addPropertyWithFamilyLocation = {addPropertyWithFamilyLocation} ");
            __argumentsBuilder.Append($"System.Action<Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.FamiliesExplorer.PropertyInHierarchyData>>? addNestedProperty = {addNestedProperty} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodFullName, __argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The familiesProvider delegate is passed on but not invoked by this wrapper, so
                // whether and when families are enumerated is up to the factory.
                var __result = __item0.Create(familiesProvider, familyFilter, doubleClickCommand, addPropertyWithFamilyLocation, addNestedProperty);
                __stopwatch.Stop();
                // The created view model is logged as ReturnValue and then returned unchanged to
                // the caller.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodFullName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                // A failure in the factory is logged once here and rethrown unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", __methodFullName, e);
                throw;
            }
        }
    }
}
