/*
 * Wraps one view-model object behind the four interfaces it implements, so that every member call
 * and event subscription is logged and timed. The constructor casts the same object to each
 * interface, keeps those four references, and subscribes to the object's five events. Handlers
 * then raise the wrapper's own events with the wrapper as sender. Every forwarded member follows
 * one pattern: log the call with its arguments at Debug level, start a stopwatch, call the wrapped
 * object, stop the stopwatch, and log the result and elapsed milliseconds. If the call fails, the
 * wrapper logs a Warning and rethrows the same exception.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;
using System.Collections.Generic;
using System;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
namespace Eldeza.TableView.Visualization.Implementation;

using Eldeza.Infrastructure.Model;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.TemplateConfigurationTreeView.Gui;
using Eldeza.PropertyPage.Gui;
using Infrastructure.Model;
using Eldeza.EventBroker;
using Eldeza.EventBroker.CadStrategies;
using Eldeza.TableView.Events;
/// <summary>
/// Marks every member as step-through, so stepping into a call in the debugger passes over this
/// wrapper. The other attribute tags the class for the interceptor infrastructure, and it adds no
/// behaviour here.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal  sealed class CallLoggerForTableViewReflectionMaskViewModel: Eldeza.TableView.Visualization.ViewModels.ITableViewReflectionMaskViewModel, System.ComponentModel.IDataErrorInfo, Eldeza.TableView.Visualization.ViewModels.IMaskEditorViewModel, System.ComponentModel.INotifyPropertyChanged
{
    
    /// <summary>
    /// The next four fields all hold the same object, cast to a different interface. The field a
    /// member uses decides which interface's member runs on the wrapped object, which matters if
    /// that object implements some members explicitly.
    /// </summary>
    private readonly System.ComponentModel.IDataErrorInfo __item0;
    /// <summary>
    /// Used for CanHandle, TryGetSummationKind, GetGlobalCounterId and GetCountersNames.
    /// </summary>
    private readonly Eldeza.TableView.Visualization.ViewModels.IMaskEditorViewModel __item1;
    /// <summary>
    /// Used only in the constructor, to subscribe to the wrapped object's PropertyChanged.
    /// </summary>
    private readonly System.ComponentModel.INotifyPropertyChanged __item2;
    /// <summary>
    /// Used for the mask members, the commands, the nested view models and the four mask events.
    /// </summary>
    private readonly Eldeza.TableView.Visualization.ViewModels.ITableViewReflectionMaskViewModel __item3;
    /// <summary>
    /// Receives every Debug entry for calls and returns, and every Warning entry for exceptions.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Backing store for the wrapper's own PropertyChanged subscribers. It is kept apart from the
    /// wrapped object's event, so that subscribers receive the wrapper, not the inner object, as
    /// sender.
    /// </summary>
    private event System.ComponentModel.PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
    /// <summary>
    /// The event is implemented explicitly, so code can only subscribe through an
    /// INotifyPropertyChanged reference. Subscribing here never touches the wrapped object: the
    /// single subscription to it was made in the constructor.
    /// </summary>
    event System.ComponentModel.PropertyChangedEventHandler? System.ComponentModel.INotifyPropertyChanged.PropertyChanged
    { 
        add
        {
            // The logged name refers to TableViewReflectionMaskViewModel rather than to this
            // wrapper class, so log entries read as if the inner class were called.
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.add_PropertyChanged";
            // Collects a readable rendering of each argument for the "is called" entry.
            var __arguments = new StringBuilder();
            // Interpolating a delegate prints its type name, so the log shows the handler's
            // delegate type, not the target method. A null handler prints as empty text.
            __arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            // The placeholders in the message text take the trailing arguments in the order given.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            // Timing starts after the "is called" entry, so the time spent logging that entry is
            // not counted in the elapsed value.
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Adding a null handler leaves the invocation list unchanged, so a null value is
                // logged but has no effect.
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                // The stopwatch is stopped before the return entry is written, so the elapsed
                // milliseconds cover only the forwarded work.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                // On failure, only a Warning entry is written. No "returns" entry follows, so a
                // call with no matching return entry is one that threw.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare rethrow keeps the original stack trace, so callers see the exception
                // exactly as if the wrapper were not there.
                throw;
            }
        }
        // Mirrors the add accessor. It changes only the wrapper's own subscriber list, never the
        // wrapped object's.
        remove
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.remove_PropertyChanged";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added, or removing null, leaves the list
                // unchanged and throws nothing.
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
                    
    }
    
    /// <summary>
    /// Receives PropertyChanged from the wrapped object and passes it on. It discards the original
    /// sender and keeps the same event arguments instance, so the property name reaches subscribers
    /// unchanged.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // The null-conditional call does nothing when no one has subscribed to the wrapper. It
        // reads the field once, so a concurrent removal cannot null it between the check and the
        // call. Raising the event is not logged.
        System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }
    /// <summary>
    /// Backing store for PropertyAdded subscribers on the wrapper.
    /// </summary>
    private event System.EventHandler<Eldeza.TableView.Visualization.NamedPropertyIdentifier>? Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_PropertyAdded;
    /// <summary>
    /// Explicit implementation: subscribers must go through an ITableViewReflectionMaskViewModel
    /// reference. The accessors follow the same logged pattern as PropertyChanged.
    /// </summary>
    event System.EventHandler<Eldeza.TableView.Visualization.NamedPropertyIdentifier>? Eldeza.TableView.Visualization.ViewModels.ITableViewReflectionMaskViewModel.PropertyAdded
    { 
        add
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.add_PropertyAdded";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.EventHandler<Eldeza.TableView.Visualization.NamedPropertyIdentifier> value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Only the wrapper's list changes. The wrapped object's event already has exactly
                // one wrapper handler, attached in the constructor.
                Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_PropertyAdded += value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        remove
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.remove_PropertyAdded";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.EventHandler<Eldeza.TableView.Visualization.NamedPropertyIdentifier> value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_PropertyAdded -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
                    
    }
    
    /// <summary>
    /// Passes on PropertyAdded from the wrapped object, with the identifier argument unchanged and
    /// the wrapper as sender.
    /// </summary>
    private void Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_EventHandler_PropertyAdded(object? sender, Eldeza.TableView.Visualization.NamedPropertyIdentifier e)
    {
        // No subscribers means no call. The handler's own exceptions are neither caught nor logged
        // here.
        Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_PropertyAdded?.Invoke(this, e);
    }
    /// <summary>
    /// Backing store for NestedPropertyAdded subscribers on the wrapper.
    /// </summary>
    private event System.EventHandler<Eldeza.TableView.Visualization.NamedNestedPropertyIdentifier>? Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_NestedPropertyAdded;
    event System.EventHandler<Eldeza.TableView.Visualization.NamedNestedPropertyIdentifier>? Eldeza.TableView.Visualization.ViewModels.ITableViewReflectionMaskViewModel.NestedPropertyAdded
    { 
        add
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.add_NestedPropertyAdded";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.EventHandler<Eldeza.TableView.Visualization.NamedNestedPropertyIdentifier>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Combines the handler into the wrapper's private list, in the same way as the
                // other event accessors.
                Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_NestedPropertyAdded += value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        remove
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.remove_NestedPropertyAdded";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.EventHandler<Eldeza.TableView.Visualization.NamedNestedPropertyIdentifier>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_NestedPropertyAdded -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
                    
    }
    
    /// <summary>
    /// Passes on NestedPropertyAdded with the nested identifier unchanged and the wrapper as
    /// sender.
    /// </summary>
    private void Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_EventHandler_NestedPropertyAdded(object? sender, Eldeza.TableView.Visualization.NamedNestedPropertyIdentifier e)
    {
        Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_NestedPropertyAdded?.Invoke(this, e);
    }
    /// <summary>
    /// Backing store for FunctionAdded subscribers. The event argument is a plain string.
    /// </summary>
    private event System.EventHandler<string>? Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_FunctionAdded;
    event System.EventHandler<string>? Eldeza.TableView.Visualization.ViewModels.ITableViewReflectionMaskViewModel.FunctionAdded
    { 
        add
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.add_FunctionAdded";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.EventHandler<string> value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Same logged add pattern. A null value is accepted and leaves the list as it was.
                Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_FunctionAdded += value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        remove
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.remove_FunctionAdded";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.EventHandler<string> value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_FunctionAdded -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
                    
    }
    
    /// <summary>
    /// Passes on FunctionAdded with its string argument unchanged and the wrapper as sender.
    /// </summary>
    private void Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_EventHandler_FunctionAdded(object? sender, string e)
    {
        Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_FunctionAdded?.Invoke(this, e);
    }
    /// <summary>
    /// Backing store for MaskChanged subscribers. This event carries plain EventArgs.
    /// </summary>
    private event System.EventHandler? Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_MaskChanged;
    event System.EventHandler? Eldeza.TableView.Visualization.ViewModels.ITableViewReflectionMaskViewModel.MaskChanged
    { 
        add
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.add_MaskChanged";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.EventHandler value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Subscribing here only records the handler. It fires when the wrapped object
                // raises MaskChanged and the constructor's handler passes it on.
                Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_MaskChanged += value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        remove
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.remove_MaskChanged";
            var __arguments = new StringBuilder();
            __arguments.Append($"System.EventHandler value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());          
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_MaskChanged -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
                    
    }
    
    /// <summary>
    /// Passes on MaskChanged with the same EventArgs instance, replacing only the sender.
    /// </summary>
    private void Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_EventHandler_MaskChanged(object? sender, System.EventArgs e)
    {
        Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_MaskChanged?.Invoke(this, e);
    }
    
    /// <summary>
    /// The argument is typed as object, so its interface support is checked by the casts below at
    /// run time. An object that lacks any one of the four interfaces throws InvalidCastException
    /// before any event is subscribed.
    /// </summary>
    internal CallLoggerForTableViewReflectionMaskViewModel(object __value,Prisarix.Common.Logging.ILogger logger)
    {
        // Casting null to an interface succeeds and yields null, so without this check a null
        // value would only fail later, on first use. Both checks run before any field is set.
        Guard.ThrowIf.Argument.IsNull(__value,nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger,nameof(logger));
        _logger = logger;
        // All four casts must succeed, so the object must implement every interface the wrapper
        // claims. For example, an object implementing only INotifyPropertyChanged fails on this
        // first cast.
        __item0 = (System.ComponentModel.IDataErrorInfo)__value;
        __item1 = (Eldeza.TableView.Visualization.ViewModels.IMaskEditorViewModel)__value;
        __item2 = (System.ComponentModel.INotifyPropertyChanged)__value;
        __item3 = (Eldeza.TableView.Visualization.ViewModels.ITableViewReflectionMaskViewModel)__value;
        // These five subscriptions link the wrapped object to the wrapper. The class never removes
        // them, so the wrapper stays reachable for as long as the wrapped object is.
        __item2.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        // Method-group handlers are bound to this instance, which is why passed-on events report
        // the wrapper as sender.
        __item3.PropertyAdded += new System.EventHandler<Eldeza.TableView.Visualization.NamedPropertyIdentifier>(Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_EventHandler_PropertyAdded);
        __item3.NestedPropertyAdded += new System.EventHandler<Eldeza.TableView.Visualization.NamedNestedPropertyIdentifier>(Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_EventHandler_NestedPropertyAdded);
        __item3.FunctionAdded += new System.EventHandler<string>(Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_EventHandler_FunctionAdded);
        __item3.MaskChanged += new System.EventHandler(Eldeza_TableView_Visualization_ViewModels_ITableViewReflectionMaskViewModel_EventHandler_MaskChanged);
    }
    /// <summary>
    /// IDataErrorInfo indexer: it returns the wrapped object's validation message for the named
    /// property, usually empty or null when valid. WPF binding validation may call it often, and
    /// each call adds two Debug entries.
    /// </summary>
    public System.String this[System.String columnName]
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_Item";
            var __arguments = new StringBuilder();
            __arguments.Append($"string columnName = {columnName} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Reads through the IDataErrorInfo reference. The column name is passed as
                    // received, including null.
                    var __result = __item0[columnName];
                    __stopwatch.Stop();
                    // The returned string itself is logged, so a validation message appears in
                    // full in the Debug entry.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// Object-level validation message from the wrapped object, logged and returned unchanged.
    /// </summary>
    public System.String Error
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_Error";
            var __arguments = new StringBuilder();
            // Members without parameters still log an "is called" entry. Its Arguments value is
            // empty because nothing was appended.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Forwarded through the IDataErrorInfo reference, so a failure while computing
                    // the message is logged as a Warning and rethrown.
                    var __result = __item0.Error;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// Generic check forwarded to the mask editor interface. The type argument is not written into
    /// the arguments, so log entries cannot tell one TExpressionSubstring from another.
    /// </summary>
    public System.Boolean CanHandle<TExpressionSubstring>()
        where TExpressionSubstring: Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring
    {
        const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.CanHandle";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());        
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The same type argument is passed straight on, and the wrapped object decides the
                // result.
                var __result = __item1.CanHandle<TExpressionSubstring>();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                return __result;                
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
    }
    
    /// <summary>
    /// Returns the wrapped object's counters view model as is. That object is not wrapped, so calls
    /// made on it are not logged by this class.
    /// </summary>
    public Eldeza.TableView.Visualization.ViewModels.ITableViewCountersViewModel CountersViewModel
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_CountersViewModel";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Each read goes back to the wrapped object, so the wrapper caches nothing and
                    // always reflects the current instance.
                    var __result = __item3.CountersViewModel;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// Returns the wrapped object's command instance. Running that command, or querying whether it
    /// can run, goes straight to the command and is not logged here.
    /// </summary>
    public System.Windows.Input.ICommand CheckMaskCommand
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_CheckMaskCommand";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.CheckMaskCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// The same applies here: only reading the property is logged, not executing the returned
    /// command.
    /// </summary>
    public System.Windows.Input.ICommand ShowFunctionsListCommand
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_ShowFunctionsListCommand";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.ShowFunctionsListCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// Passes the nested family-selection view model through without wrapping it.
    /// </summary>
    public Eldeza.FamiliesExplorer.FamilySelection.ISelectGuaranteedOrAnyFamilyViewModel SelectGuaranteedOrAnyFamilyViewModel
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_SelectGuaranteedOrAnyFamilyViewModel";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.SelectGuaranteedOrAnyFamilyViewModel;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// Returns the mask held by the wrapped object. The logged value is that object's ToString
    /// text.
    /// </summary>
    public Eldeza.TableView.TableViewReflectionMask TableViewMask
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_TableViewMask";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.TableViewMask;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// Returns the wrapped object's sequence itself. The wrapper neither copies nor enumerates it,
    /// so any deferred work runs only when the caller enumerates it.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.TableView.Visualization.Substrings.IMaskSubstring> MaskSubstrings
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_MaskSubstrings";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // The same instance is logged and returned. What the log shows for it depends
                    // on the logger's rendering of a sequence.
                    var __result = __item3.MaskSubstrings;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// Readable and writable validity flag. Both accessors forward to the wrapped object and keep
    /// no state of their own.
    /// </summary>
    public System.Boolean IsMaskValid
    {
        get
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.get_IsMaskValid";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item3.IsMaskValid;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                    return __result;                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
        // The setter logs the new value, forwards it, and writes a return entry without a value
        // because setters return nothing.
        set
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.set_IsMaskValid";
            var __arguments = new StringBuilder();
            __arguments.Append($"bool value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Any PropertyChanged the wrapped object raises during this assignment reaches
                    // the wrapper's subscribers through the constructor's handler, before the
                    // return entry is logged.
                    __item3.IsMaskValid = value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
                    
                }
                catch(Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
        }
    }
    
    /// <summary>
    /// Forwards the notification call. If the wrapped object raises MaskChanged in response, the
    /// wrapper's subscribers run inside this call, between its "is called" and "returns" entries.
    /// </summary>
    public void MaskIsChanged()
    {
        const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.MaskIsChanged";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());        
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Called through the ITableViewReflectionMaskViewModel reference, as are the other
                // mask operations below.
                __item3.MaskIsChanged();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
                
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
    }
    
    /// <summary>
    /// Forwards a mask save with the substring list and the flag unchanged.
    /// </summary>
    public void SaveMask(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.TableView.Visualization.Substrings.IMaskSubstring> maskSubstrings, System.Boolean invalidSubstringsAreMet)
    {
        const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.SaveMask";
        var __arguments = new StringBuilder();
        // The list is logged through its ToString, so the entry may show only the type name rather
        // than the contents.
        __arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.TableView.Visualization.Substrings.IMaskSubstring> maskSubstrings = {maskSubstrings} ");
        __arguments.Append($"bool invalidSubstringsAreMet = {invalidSubstringsAreMet} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());        
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The same list instance reaches the wrapped object. The wrapper does not inspect
                // or copy it.
                __item3.SaveMask(maskSubstrings, invalidSubstringsAreMet);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
                
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
    }
    
    /// <summary>
    /// Forwards the request to close the functions window. The wrapper has no window handling of
    /// its own.
    /// </summary>
    public void CloseFunctionsWindow()
    {
        const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.CloseFunctionsWindow";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());        
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.CloseFunctionsWindow();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
                
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
    }
    
    /// <summary>
    /// Try-pattern call forwarded to the mask editor interface. The out value comes directly from
    /// the wrapped object.
    /// </summary>
    public System.Boolean TryGetSummationKind(out Eldeza.ModelsRepository.BasicData.SummationKind summationKind)
    {
        const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.TryGetSummationKind";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());        
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The out parameter is assigned by the inner call. If that call throws, the
                // exception is rethrown, so the method never returns with the value unassigned.
                var __result = __item1.TryGetSummationKind(out summationKind);
                __stopwatch.Stop();
                // Only the boolean result is logged. The summationKind value handed back through
                // out does not appear in the log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                return __result;                
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
    }
    
    /// <summary>
    /// Returns the identifier produced by the wrapped object. The logged value is its ToString
    /// text.
    /// </summary>
    public Eldeza.ModelsRepository.DataProvider.InstanceId GetGlobalCounterId()
    {
        const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.GetGlobalCounterId";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());        
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item1.GetGlobalCounterId();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                return __result;                
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
    }
    
    /// <summary>
    /// Returns the CountersNames value from the wrapped object unchanged, after logging it.
    /// </summary>
    public Eldeza.TableView.Visualization.Implementation.CountersNames GetCountersNames()
    {
        const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.GetCountersNames";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());        
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Called through the mask editor reference rather than the reflection-mask
                // reference.
                var __result = __item1.GetCountersNames();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);               
                return __result;                
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
    }
    
    /// <summary>
    /// Forwards an edit request for one inline element, with an optional owner window.
    /// </summary>
    public void EditProperty(Eldeza.TableView.Visualization.TableViewMaskInline inline, System.Windows.Window? parent)
    {
        const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewReflectionMaskViewModel.EditProperty";
        var __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.TableView.Visualization.TableViewMaskInline inline = {inline} ");
        // A null parent interpolates as empty text, so "parent = " with nothing after it means no
        // owner window was given.
        __arguments.Append($"System.Windows.Window? parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());        
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Both arguments pass through unchanged. Any dialog the wrapped object shows runs
                // inside this call, so the logged elapsed time includes the time the user spends
                // in it.
                __item3.EditProperty(inline, parent);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);               
                
            }
            catch(Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
    }
    
}
