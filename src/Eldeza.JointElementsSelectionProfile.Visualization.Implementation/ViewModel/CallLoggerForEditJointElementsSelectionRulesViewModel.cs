/*
 * Wraps an edit-rules view model so that each interface call, property read and write, and each
 * add or remove of a PropertyChanged handler is logged at Debug level before and after it runs,
 * with elapsed milliseconds. If the wrapped member throws, the proxy logs at Warning level and
 * rethrows. The constructor takes one object and casts it to both the view-model interface and
 * INotifyPropertyChanged: the first cast serves all delegated members, and the second is used only
 * to subscribe to change notifications. Those notifications are re-raised from the proxy's own
 * private event, so handlers attached to the proxy receive them with the proxy as sender.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForEditJointElementsSelectionRulesViewModel : Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IEditJointElementsSelectionRulesViewModel, INotifyPropertyChanged
{
    /// <summary>
    /// Target of all delegated members; it is the same object as __item1, viewed through the
    /// view-model interface.
    /// </summary>
    private readonly Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IEditJointElementsSelectionRulesViewModel __item0;
    /// <summary>
    /// Same object as __item0 seen as INotifyPropertyChanged, kept only for the subscription made
    /// in the constructor.
    /// </summary>
    private readonly INotifyPropertyChanged __item1;
    /// <summary>
    /// Receives the Debug entry and exit lines and the Warning line on failure for every member.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Holds handlers attached through the proxy. They are not passed on to the wrapped object; its
    /// notifications reach them through the relay handler instead.
    /// </summary>
    private event PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

    /// <summary>
    /// Explicit implementation, so these logging accessors run only when a caller subscribes
    /// through the INotifyPropertyChanged interface.
    /// </summary>
    event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            // The logged name is that of the wrapped implementation type's accessor, not this
            // proxy's, so log lines read as if the view model itself were called. The interpolated
            // string has no holes and is effectively a constant.
            var sharedArgumentsTokenMethodName1 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.add_PropertyChanged";
            var sharedArgumentsTokenArgumentBuilder2 = new System.Text.StringBuilder();
            // The handler is formatted with its ToString, which for a delegate gives its type
            // name; a null handler prints as an empty value, giving "value =  ".
            sharedArgumentsTokenArgumentBuilder2.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName1, sharedArgumentsTokenArgumentBuilder2.ToString());
            // Started after the entry log, so the time spent logging is not measured.
            var sharedArgumentsTokenStopwatch3 = Stopwatch.StartNew();

            try
            {
                // Adding a null handler leaves the event unchanged, so a null value passes through
                // and still logs a normal return.
                this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                sharedArgumentsTokenStopwatch3.Stop();
                // ElapsedMilliseconds is a whole number, so a call under one millisecond logs 0
                // ms.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", sharedArgumentsTokenMethodName1, sharedArgumentsTokenStopwatch3.ElapsedMilliseconds);
            }
            catch (Exception sharedArgumentsTokenException4)
            {
                // The duration of a failing call is not logged. The exception is attached to the
                // message, and the bare throw rethrows it with its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName1, sharedArgumentsTokenException4);
                throw;
            }
        }

        remove
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.remove_PropertyChanged";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            sharedArgumentsTokenArgumentBuilder1.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                // Removing a handler that was never added leaves the list unchanged and does not
                // throw.
                this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Relays the wrapped object's notifications. The event args pass through unchanged, so
    /// property names are the wrapped object's, but the sender becomes the proxy. With no
    /// subscribers the null-conditional call does nothing, and the relay itself is not logged.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Takes object rather than an interface because the target must satisfy two interfaces. The
    /// null checks run first, so a null target throws before any cast. A target lacking either
    /// interface fails with InvalidCastException at its cast.
    /// </summary>
    internal CallLoggerForEditJointElementsSelectionRulesViewModel(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IEditJointElementsSelectionRulesViewModel)__value;
        __item1 = (INotifyPropertyChanged)__value;
        // Subscribing after both fields are set means every later change raised by the wrapped
        // object reaches the proxy's subscribers. The wrapped object's event then holds a
        // reference to this proxy.
        __item1.PropertyChanged += this.System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
    }

    /// <summary>
    /// Delegation with logging: the argument goes into the entry line through its ToString and the
    /// call is timed. Since the method returns nothing, only completion or the exception is logged
    /// afterwards.
    /// </summary>
    public void SetSpecificJointElementSelectionProfileTreeItem(Eldeza.JointElementsSelectionProfile.Visualization.TreeItems.ISpecificJointElementSelectionProfileTreeItem specificProfileTreeItem)
    {
        var sharedArgumentsTokenMethodName8 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.SetSpecificJointElementSelectionProfileTreeItem";
        var sharedArgumentsTokenArgumentBuilder9 = new System.Text.StringBuilder();
        sharedArgumentsTokenArgumentBuilder9.Append($"Eldeza.JointElementsSelectionProfile.Visualization.TreeItems.ISpecificJointElementSelectionProfileTreeItem? specificProfileTreeItem = {specificProfileTreeItem} ");
        _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName8, sharedArgumentsTokenArgumentBuilder9.ToString());
        var sharedArgumentsTokenStopwatch10 = Stopwatch.StartNew();

        try
        {
            __item0.SetSpecificJointElementSelectionProfileTreeItem(specificProfileTreeItem);
            sharedArgumentsTokenStopwatch10.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", sharedArgumentsTokenMethodName8, sharedArgumentsTokenStopwatch10.ElapsedMilliseconds);
        }
        catch (Exception sharedArgumentsTokenException11)
        {
            _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName8, sharedArgumentsTokenException11);
            throw;
        }
    }

    /// <summary>
    /// Same wrapping as above; the rule item is logged through its ToString before SelectRule runs
    /// on the wrapped view model.
    /// </summary>
    public void SelectRule(Eldeza.JointElementsSelectionProfile.Visualization.TreeItems.IJointElementSelectionRuleItem ruleItem)
    {
        var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.SelectRule";
        var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
        sharedArgumentsTokenArgumentBuilder1.Append($"Eldeza.JointElementsSelectionProfile.Visualization.TreeItems.IJointElementSelectionRuleItem ruleItem = {ruleItem} ");
        _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
        var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

        try
        {
            __item0.SelectRule(ruleItem);
            sharedArgumentsTokenStopwatch2.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
        }
        catch (Exception sharedArgumentsTokenException3)
        {
            _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
            throw;
        }
    }

    /// <summary>
    /// Both accessors log under the implementation's get_ and set_ names. The getter logs an empty
    /// argument list and then the returned rule; the setter logs the incoming value.
    /// </summary>
    public Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IJointElementSelectionRuleViewModel SelectedRule
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.get_SelectedRule";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            // Getters take no arguments, so the builder stays empty and the Arguments property
            // logs as an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                // The value is read before the stopwatch stops, so the timing covers only the
                // wrapped getter. The result is then passed to the logger as ReturnValue and
                // returned unchanged.
                var sharedArgumentsTokenResult4 = __item0.SelectedRule;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }

        set
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.set_SelectedRule";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            sharedArgumentsTokenArgumentBuilder1.Append($"Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IJointElementSelectionRuleViewModel? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                // The value goes straight through. Any checks or change notification belong to the
                // wrapped view model, and a notification it raises comes back through the relay
                // handler.
                __item0.SelectedRule = value;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// This proxy gives it only a getter, logged the same way as the SelectedRule getter.
    /// </summary>
    public Eldeza.JointElementsSelectionProfile.Visualization.TreeItems.ISpecificJointElementSelectionProfileTreeItem SpecificJointElementSelectionProfileTreeItem
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.get_SpecificJointElementSelectionProfileTreeItem";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.SpecificJointElementSelectionProfileTreeItem;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Returns the wrapped view model's collection instance itself, so callers that modify it act
    /// on the wrapped view model's collection. The log shows the collection's ToString, not its
    /// items.
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<Eldeza.JointElementsSelectionProfile.Visualization.ViewModel.IJointElementSelectionRuleViewModel> CurrentSelectionRules
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.get_CurrentSelectionRules";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.CurrentSelectionRules;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Command getters return the wrapped view model's command objects. Only the property read is
    /// logged; Execute and CanExecute on the returned command bypass this proxy.
    /// </summary>
    public System.Windows.Input.ICommand AddRuleCommand
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.get_AddRuleCommand";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.AddRuleCommand;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Logged read of the move-up command, following the same pattern as AddRuleCommand.
    /// </summary>
    public System.Windows.Input.ICommand MoveUpRuleCommand
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.get_MoveUpRuleCommand";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.MoveUpRuleCommand;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Logged read of the move-down command; running it is not logged here.
    /// </summary>
    public System.Windows.Input.ICommand MoveDownRuleCommand
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.get_MoveDownRuleCommand";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.MoveDownRuleCommand;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }

    /// <summary>
    /// Last of the command getters, wrapped like the others; the returned command object is handed
    /// out unwrapped.
    /// </summary>
    public System.Windows.Input.ICommand MoveSelectedRuleToCommand
    {
        get
        {
            var sharedArgumentsTokenMethodName0 = $"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.EditJointElementsSelectionRulesViewModel.get_MoveSelectedRuleToCommand";
            var sharedArgumentsTokenArgumentBuilder1 = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenArgumentBuilder1.ToString());
            var sharedArgumentsTokenStopwatch2 = Stopwatch.StartNew();

            try
            {
                var sharedArgumentsTokenResult4 = __item0.MoveSelectedRuleToCommand;
                sharedArgumentsTokenStopwatch2.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sharedArgumentsTokenMethodName0, sharedArgumentsTokenResult4, sharedArgumentsTokenStopwatch2.ElapsedMilliseconds);
                return sharedArgumentsTokenResult4;
            }
            catch (Exception sharedArgumentsTokenException3)
            {
                _logger.Warning("{MethodName} throws {@Exception}", sharedArgumentsTokenMethodName0, sharedArgumentsTokenException3);
                throw;
            }
        }
    }
}
