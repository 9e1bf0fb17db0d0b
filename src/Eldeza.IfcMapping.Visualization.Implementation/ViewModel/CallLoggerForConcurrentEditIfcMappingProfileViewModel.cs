/*
 * Wraps one view-model object and exposes its members through three interfaces, writing a debug
 * log entry before and after every forwarded call together with the elapsed time in milliseconds.
 * The constructor casts the single wrapped object to each interface and keeps all three references
 * plus the logger. GetCurrentState and ModalWindowService are read through the second reference,
 * and every other property goes through the first. Change notifications raised by the wrapped
 * object are re-raised from the wrapper, so subscribers attached here see the wrapper as sender.
 * Any exception from the wrapped object or the return logging is logged as a warning and rethrown
 * unchanged, so callers see the same failures as without the wrapper.
 */
namespace Eldeza.IfcMapping.Visualization.Implementation.ViewModel
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Text;
    using System.Collections.Generic;
    using Eldeza.Windows.Input;
    using Eldeza.WPF.Controls.MultiSelectTreeView;
    using Eldeza.Core.Wpf;
    using Eldeza.IfcMapping.Visualization.ViewModel;
    using Eldeza.IfcMapping.Visualization.TreeItems;
    using Prisarix.Common.Logging;

    /// <summary>
    /// Every member below follows one pattern: build an argument text, log the call at debug level,
    /// time the forwarded call with a Stopwatch, then log the return and the elapsed milliseconds,
    /// or log a warning and rethrow. DebuggerStepThrough makes the debugger step through these
    /// members rather than into them, so stepping into a property read continues into the wrapped
    /// object's code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentEditIfcMappingProfileViewModel : Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentEditIfcMappingProfileViewModel, Eldeza.TemplateConfigurationTreeView.IConcurrentEditTemplateConfigurationTreeViewModel, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The wrapped object seen as the IFC mapping profile view model; it answers every property
        /// here except GetCurrentState and ModalWindowService, including the selection, the filter,
        /// the tooltips and all the commands.
        /// </summary>
        private readonly Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentEditIfcMappingProfileViewModel __item0;

        /// <summary>
        /// The same wrapped object seen as the template-configuration tree view model; only
        /// GetCurrentState and ModalWindowService read from it.
        /// </summary>
        private readonly Eldeza.TemplateConfigurationTreeView.IConcurrentEditTemplateConfigurationTreeViewModel __item1;

        /// <summary>
        /// The same object a third time, kept only so the constructor can subscribe to its
        /// PropertyChanged event; no other member reads this field.
        /// </summary>
        private readonly global::System.ComponentModel.INotifyPropertyChanged __item2;

        /// <summary>
        /// Receives every entry the wrapper writes; the constructor sets it before any cast, so all
        /// members can log unconditionally.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Private backing delegate for the explicitly implemented PropertyChanged event; handlers
        /// are stored here on the wrapper, not on the wrapped object, which is why the constructor
        /// forwards the wrapped object's notifications into this delegate.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
        /// <summary>
        /// Implemented explicitly, so the event is reachable only through an INotifyPropertyChanged
        /// reference, the way data binding subscribes; adding and removing handlers are logged and
        /// timed like any other forwarded call.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                // The name constant carries the wrapped type's name, not this wrapper's, so log
                // entries read as though the wrapped view model wrote them.
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.add_PropertyChanged";
                StringBuilder arguments = new StringBuilder();
                // Interpolating a delegate prints its type name, because delegates do not override
                // ToString; a null handler prints as empty text, giving "value =  " with two
                // spaces.
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                // Timing starts after the entry log, so the measured duration covers the
                // subscription and not the cost of writing the call entry.
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // Combining a null delegate with += leaves the invocation list unchanged, so
                    // adding null is logged but subscribes nothing.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    // Stopping before the return log keeps the cost of writing that entry out of
                    // the reported time.
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception exception)
                {
                    // The catch covers the return log as well as the combine, so a failure while
                    // logging the return also ends up here; the bare throw rethrows the original
                    // exception with its stack trace intact.
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
            remove
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.remove_PropertyChanged";
                StringBuilder arguments = new StringBuilder();
                // Same rendering as in add: the handler's type name, or empty text for null.
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added, or null, leaves the list unchanged
                    // without error; if the same handler was added twice, one -= removes only the
                    // last added occurrence.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception exception)
                {
                    // Logged at warning level and rethrown as is; the stopwatch is not read on
                    // this path, so no duration is recorded for a failed removal.
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Subscribed to the wrapped object in the constructor; it raises the wrapper's own event
        /// with this as sender and the original event arguments, so a listener checking sender sees
        /// the wrapper while PropertyName passes through unchanged.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The null-conditional call makes a notification with no subscriber a no-op;
            // forwarding is not logged, unlike the add and remove accessors.
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Takes the wrapped object as a plain object and casts it to all three interfaces, so it
        /// must implement every one; a missing interface throws InvalidCastException from the cast,
        /// after the logger field has already been set.
        /// </summary>
        internal CallLoggerForConcurrentEditIfcMappingProfileViewModel(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments go through Guard checks before any field is assigned, so the casts
            // below run only on values these checks let through.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            // Three casts of one reference: all three fields point at the same object, so state
            // changed through one interface is visible through the others.
            this.__item0 = (global::Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentEditIfcMappingProfileViewModel)__value;
            this.__item1 = (global::Eldeza.TemplateConfigurationTreeView.IConcurrentEditTemplateConfigurationTreeViewModel)__value;
            this.__item2 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
            // Subscribing last means forwarding starts only once every field is set. Through this
            // handler the wrapped object holds a reference to the wrapper for as long as the
            // subscription lasts.
            this.__item2.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }

        /// <summary>
        /// Returns the tree's current state straight from the wrapped object through the second
        /// reference; nothing is copied here, so the caller gets whatever instance the wrapped
        /// object hands back.
        /// </summary>
        public global::Eldeza.TemplateConfigurationTreeView.ITemplateConfigurationState GetCurrentState()
        {
            const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.GetCurrentState";
            StringBuilder arguments = new StringBuilder();
            // With no parameters the argument builder stays empty, so the entry shows the method
            // name followed by an empty argument slot.
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                global::Eldeza.TemplateConfigurationTreeView.ITemplateConfigurationState result = this.__item1.GetCurrentState();
                stopwatch.Stop();
                // The result is passed to the logger as an object, and how it appears depends on
                // the logger. ElapsedMilliseconds is a whole number truncated toward zero: a call
                // taking 0.8 ms logs as 0 and one taking 12.9 ms logs as 12.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                // A failing call logs the exception but no duration; the bare throw keeps the
                // original exception type and stack trace for the caller.
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Every read goes to the wrapped object again and is logged; nothing is cached, so a
        /// binding that reads the property several times produces one pair of debug entries per
        /// read.
        /// </summary>
        public global::Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentIfcMappingProfilePropertyGridViewModel PropertyGridViewModel
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_PropertyGridViewModel";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    global::Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentIfcMappingProfilePropertyGridViewModel result = this.__item0.PropertyGridViewModel;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// The returned reference is the wrapped object's provider itself; menu requests made on it
        /// later go straight to that provider and are not logged by this wrapper.
        /// </summary>
        public global::Eldeza.WPF.Controls.MultiSelectTreeView.IContextMenuProvider ContextMenuProvider
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_ContextMenuProvider";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    global::Eldeza.WPF.Controls.MultiSelectTreeView.IContextMenuProvider result = this.__item0.ContextMenuProvider;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// The list handed back is whatever the wrapped object returns, with no copy taken here;
        /// the debug entry records the list object as the logger renders it, not each node in it.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Windows.Input.TreeViewItem.FilteringTreeViewItemNode> MappingProfile
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_MappingProfile";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Windows.Input.TreeViewItem.FilteringTreeViewItemNode> result = this.__item0.MappingProfile;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Getter and setter both forward through the first reference; any PropertyChanged the
        /// wrapped object raises for the selection reaches subscribers here through the forwarding
        /// handler.
        /// </summary>
        public global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem SelectedTreeItem
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_SelectedTreeItem";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem result = this.__item0.SelectedTreeItem;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
            // The setter returns nothing, so its success entry carries only the elapsed time and
            // no return value.
            set
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.set_SelectedTreeItem";
                StringBuilder arguments = new StringBuilder();
                // The new item is rendered with ToString before forwarding, so the log shows the
                // attempted value even when the wrapped setter throws; null renders as empty text.
                arguments.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // Forwarded as given; the wrapper neither checks nor converts the item before
                    // the wrapped object receives it.
                    this.__item0.SelectedTreeItem = value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Tooltip text is read fresh from the wrapped object on every access and logged in full, a
        /// null result included.
        /// </summary>
        public string CopyTreeItemButtonTooltip
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_CopyTreeItemButtonTooltip";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    string result = this.__item0.CopyTreeItemButtonTooltip;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarded read with no caching, like the copy tooltip; the two tooltips are fetched from
        /// the wrapped object independently of each other.
        /// </summary>
        public string PasteTreeItemButtonTooltip
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_PasteTreeItemButtonTooltip";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    string result = this.__item0.PasteTreeItemButtonTooltip;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// The only string property here that can also be written; both directions are logged with
        /// their value, so each update a bound filter box pushes produces its own setter entry.
        /// </summary>
        public string TreeItemFilter
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_TreeItemFilter";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    string result = this.__item0.TreeItemFilter;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
            set
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.set_TreeItemFilter";
                StringBuilder arguments = new StringBuilder();
                // A filter of "abc" logs as "string value = abc " with a trailing space; null logs
                // as "string value =  ".
                arguments.Append($"string value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // The text is forwarded exactly as given; this wrapper neither trims nor
                    // checks it.
                    this.__item0.TreeItemFilter = value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the wrapped object's command instance; executing it or asking CanExecute goes
        /// straight to that command, so only this property read is logged, not the undo itself.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand UndoCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_UndoCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.UndoCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// As with undo, only reading the property is logged; running the returned command does not
        /// pass through the wrapper.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand RedoCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_RedoCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.RedoCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// The command getters from here through PasteTreeItemCommand share one shape, differing
        /// only in the name constant and in which property of the first reference they read.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddClassTranslationRuleCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_AddClassTranslationRuleCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.AddClassTranslationRuleCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the wrapped command object unchanged; its execution is not timed or logged here.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddInstanceFilterCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_AddInstanceFilterCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.AddInstanceFilterCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarded read through the first reference; a null command from the wrapped object is
        /// logged and returned without complaint.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddFamilyFilterCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_AddFamilyFilterCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.AddFamilyFilterCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same forwarding pattern; each access writes a call entry and a return entry with the
        /// command and the elapsed time.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddFamilyTranslationRuleCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_AddFamilyTranslationRuleCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.AddFamilyTranslationRuleCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads the wrapped command on every access; the wrapper keeps no copy, so a replaced
        /// command on the wrapped object is seen at the next read.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand RemoveClassTranslationRuleCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_RemoveClassTranslationRuleCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.RemoveClassTranslationRuleCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarded read; an exception from the wrapped getter is logged as a warning and rethrown
        /// to the caller.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand RemoveInstanceFilterCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_RemoveInstanceFilterCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.RemoveInstanceFilterCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the wrapped object's command; only the read of this property is logged.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand RemoveFamilyFilterCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_RemoveFamilyFilterCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.RemoveFamilyFilterCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same pattern as the other remove commands, with its own name constant in the entries.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand RemoveFamilyTranslationRuleCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_RemoveFamilyTranslationRuleCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.RemoveFamilyTranslationRuleCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarded read of the move-up command; running it bypasses the wrapper.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand MoveUpTreeItemCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_MoveUpTreeItemCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.MoveUpTreeItemCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarded read of the move-down command; running it bypasses the wrapper as well.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand MoveDownTreeItemCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_MoveDownTreeItemCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.MoveDownTreeItemCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the wrapped copy command; its tooltip is read separately through
        /// CopyTreeItemButtonTooltip.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand CopyTreeItemCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_CopyTreeItemCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.CopyTreeItemCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the wrapped paste command; its tooltip is read separately through
        /// PasteTreeItemButtonTooltip.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand PasteTreeItemCommand
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_PasteTreeItemCommand";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Windows.Input.RelayCommand result = this.__item0.PasteTreeItemCommand;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Read through the second reference, like GetCurrentState; the service object itself is
        /// returned, so windows opened through it are not logged by this wrapper.
        /// </summary>
        public IModalWindowService ModalWindowService
        {
            get
            {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentEditIfcMappingProfileViewModel.get_ModalWindowService";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Eldeza.Core.Wpf.IModalWindowService result = this.__item1.ModalWindowService;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }
    }
}
