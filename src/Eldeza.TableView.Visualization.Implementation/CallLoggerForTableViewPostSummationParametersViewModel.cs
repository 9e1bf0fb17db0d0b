/*
 * Wraps a single view-model object behind four of its interfaces, logs every call made through
 * them, and forwards each call to that object unchanged. The constructor casts the one wrapped
 * instance to each interface, keeps the four references and subscribes to the object's three
 * events. Each member then follows the same sequence: build a method name and an argument string,
 * log a Debug entry, and start a stopwatch. It then calls the inner object, stops the watch and
 * logs the result with the elapsed milliseconds, or logs a Warning and rethrows if the call
 * throws. Events raised by the inner object are re-raised from this proxy's own event fields, so
 * handlers attached through the proxy receive the proxy as sender, not the inner object.
 */
namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Marks the proxy so the debugger steps through its code instead of stopping inside the logging
/// wrapper.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForTableViewPostSummationParametersViewModel :
    Eldeza.TableView.Visualization.ViewModels.ITableViewPostSummationParametersViewModel,
    System.ComponentModel.IDataErrorInfo,
    Eldeza.TableView.Visualization.ViewModels.IMaskEditorViewModel,
    System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// __item0 to __item3 all refer to the same object passed to the constructor, each typed as one
    /// interface. Members forward through the field whose interface declares them, so calls reach
    /// the inner object's interface implementations, including explicit ones.
    /// </summary>
    private readonly System.ComponentModel.IDataErrorInfo __item0;
    private readonly Eldeza.TableView.Visualization.ViewModels.IMaskEditorViewModel __item1;
    private readonly System.ComponentModel.INotifyPropertyChanged __item2;
    private readonly Eldeza.TableView.Visualization.ViewModels.ITableViewPostSummationParametersViewModel __item3;
    /// <summary>
    /// Receives every entry: Debug for calls and returns, Warning for exceptions. It is assigned
    /// once in the constructor after the null guard.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Holds the handlers attached through the proxy's PropertyChanged. This is separate from the
    /// inner object's own event, to which the constructor attaches one forwarding handler.
    /// </summary>
    private event System.ComponentModel.PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

    /// <summary>
    /// Adding or removing a handler only changes the proxy's own field, never the inner object's
    /// event. The call is logged like any forwarded member, with the argument text coming from
    /// string interpolation of the delegate: its type name, or empty text when value is null.
    /// </summary>
    event System.ComponentModel.PropertyChangedEventHandler? System.ComponentModel.INotifyPropertyChanged.PropertyChanged { add { string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.add_PropertyChanged"; System.Text.StringBuilder ArgumentsStringBuilder = new(); ArgumentsStringBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? {nameof(value)} = {value} "); _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString()); global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew(); try { this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value; StopWatch.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
       }
       catch (Exception ex)
       {
           // The exception is logged and then rethrown with throw;, so the caller sees the
           // original exception and stack trace. No elapsed time is logged on this path because
           // the stopwatch is only read on success.
           _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex); throw;
       } } remove { string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.remove_PropertyChanged"; System.Text.StringBuilder ArgumentsStringBuilder = new(); ArgumentsStringBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? {nameof(value)} = {value} "); _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString()); global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew(); try { this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value; StopWatch.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
       }
       catch (Exception ex)
       {
           // As on the add path, a failure while removing the handler is logged as a Warning under
           // the remove_ method name and then rethrown unchanged.
           _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex); throw;
       } } }

    /// <summary>
    /// Attached to the inner object's PropertyChanged in the constructor. It replaces the original
    /// sender with this, so listeners attached to the proxy see the proxy as the source, while the
    /// event args, including the property name, pass through unchanged. Nothing is logged here, and
    /// with no handlers attached the null-conditional invoke does nothing.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Backing field for FunctionAdded handlers attached through the proxy. Only the forwarding
    /// handler below invokes it.
    /// </summary>
    private event System.EventHandler<string>? Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_FunctionAdded;

    /// <summary>
    /// Uses the same logged add and remove pattern as PropertyChanged. The argument text is the
    /// interpolated delegate, which shows the delegate type, not the method the handler points to.
    /// </summary>
    event System.EventHandler<string> Eldeza.TableView.Visualization.ViewModels.ITableViewPostSummationParametersViewModel.FunctionAdded { add { string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.add_FunctionAdded"; System.Text.StringBuilder ArgumentsStringBuilder = new(); ArgumentsStringBuilder.Append($"System.EventHandler<string> {nameof(value)} = {value} "); _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString()); global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew(); try { this.Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_FunctionAdded += value; StopWatch.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
       }
       catch (Exception ex)
       {
           // The failure is logged under the add_FunctionAdded name and rethrown, so the handler
           // is not attached.
           _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex); throw;
       } } remove { string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.remove_FunctionAdded"; System.Text.StringBuilder ArgumentsStringBuilder = new(); ArgumentsStringBuilder.Append($"System.EventHandler<string> {nameof(value)} = {value} "); _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString()); global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew(); try { this.Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_FunctionAdded -= value; StopWatch.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
       }
       catch (Exception ex)
       {
           // The failure is logged under the remove_FunctionAdded name and rethrown to the caller.
           _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex); throw;
       } } }

    /// <summary>
    /// Re-raises FunctionAdded with the proxy as sender and the same string payload the inner
    /// object sent. With no subscribers it does nothing.
    /// </summary>
    private void Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_EventHandler_FunctionAdded(
        object? sender,
        string e)
    {
        this.Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_FunctionAdded?.Invoke(this, e);
    }

    /// <summary>
    /// Backing field for MaskChanged handlers attached through the proxy. Only the forwarding
    /// handler below invokes it.
    /// </summary>
    private event System.EventHandler? Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_MaskChanged;

    /// <summary>
    /// Follows the same logged add and remove pattern as the other two events and changes only the
    /// proxy's own handler list.
    /// </summary>
    event System.EventHandler Eldeza.TableView.Visualization.ViewModels.ITableViewPostSummationParametersViewModel.MaskChanged { add { string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.add_MaskChanged"; System.Text.StringBuilder ArgumentsStringBuilder = new(); ArgumentsStringBuilder.Append($"System.EventHandler {nameof(value)} = {value} "); _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString()); global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew(); try { this.Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_MaskChanged += value; StopWatch.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
       }
       catch (Exception ex)
       {
           // Logged under the add_MaskChanged name and rethrown unchanged.
           _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex); throw;
       } } remove { string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.remove_MaskChanged"; System.Text.StringBuilder ArgumentsStringBuilder = new(); ArgumentsStringBuilder.Append($"System.EventHandler {nameof(value)} = {value} "); _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString()); global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew(); try { this.Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_MaskChanged -= value; StopWatch.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
       }
       catch (Exception ex)
       {
           // Logged under the remove_MaskChanged name and rethrown unchanged.
           _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex); throw;
       } } }

    /// <summary>
    /// Re-raises MaskChanged with the proxy as sender and passes on the EventArgs instance exactly
    /// as received.
    /// </summary>
    private void Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_EventHandler_MaskChanged(
        object? sender,
        System.EventArgs e)
    {
        this.Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_MaskChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Takes the wrapped object as object rather than as any one interface, so a single instance
    /// can fill all four fields. Both arguments are checked for null before anything is stored.
    /// </summary>
    internal CallLoggerForTableViewPostSummationParametersViewModel(object __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // Each cast throws InvalidCastException if the object lacks that interface, which aborts
        // construction before any event is subscribed. Nothing is logged for that failure.
        __item0 = (System.ComponentModel.IDataErrorInfo)__value;
        __item1 = (Eldeza.TableView.Visualization.ViewModels.IMaskEditorViewModel)__value;
        __item2 = (System.ComponentModel.INotifyPropertyChanged)__value;
        __item3 = (Eldeza.TableView.Visualization.ViewModels.ITableViewPostSummationParametersViewModel)__value;
        // Subscribing only after all four casts succeed means the inner object's events reach the
        // proxy from construction onward. The inner object's invocation lists then hold references
        // to this proxy for as long as these handlers stay attached.
        __item2.PropertyChanged += this.System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        __item3.FunctionAdded += this.Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_EventHandler_FunctionAdded;
        __item3.MaskChanged += this.Eldeza_TableView_Visualization_ViewModels_ITableViewPostSummationParametersViewModel_EventHandler_MaskChanged;
    }

    /// <summary>
    /// The type argument is not written to the argument string, so entries for different
    /// TExpressionSubstring types look alike and differ only in the logged bool result.
    /// </summary>
    public bool CanHandle<TExpressionSubstring>() where TExpressionSubstring : Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring
    {
        string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.CanHandle";
        System.Text.StringBuilder ArgumentsStringBuilder = new();
        // For members without parameters the argument string is empty, so the entry carries
        // nothing after the method name.
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
        // The stopwatch starts after the call entry is logged and stops before the return entry,
        // so the elapsed time leaves out logging. ElapsedMilliseconds truncates: a 0.7 ms call is
        // logged as 0 and a 12.9 ms call as 12.
        global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwarded through __item1, the IMaskEditorViewModel view of the wrapped object.
            bool __result = __item1.CanHandle<TExpressionSubstring>();
            StopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            // throw; keeps the original stack trace instead of starting a new one at this proxy.
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item1. The returned CountersNames is logged through the ReturnValue
    /// placeholder and then handed back unchanged.
    /// </summary>
    public CountersNames GetCountersNames()
    {
        string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.GetCountersNames";
        System.Text.StringBuilder ArgumentsStringBuilder = new();
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
        global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            CountersNames __result = __item1.GetCountersNames();
            StopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item1. The id comes back from the inner object as is and is logged
    /// before being returned.
    /// </summary>
    public Eldeza.ModelsRepository.DataProvider.InstanceId GetGlobalCounterId()
    {
        string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.GetGlobalCounterId";
        System.Text.StringBuilder ArgumentsStringBuilder = new();
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
        global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            Eldeza.ModelsRepository.DataProvider.InstanceId __result = __item1.GetGlobalCounterId();
            StopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The out parameter is passed straight to the inner call, so the caller receives whatever the
    /// inner object writes. Only the bool result is logged, not the summation kind. If the inner
    /// call throws, the exception propagates and the caller never reads the out value.
    /// </summary>
    public bool TryGetSummationKind(out Eldeza.ModelsRepository.BasicData.SummationKind summationKind)
    {
        string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.TryGetSummationKind";
        System.Text.StringBuilder ArgumentsStringBuilder = new();
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
        global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            bool __result = __item1.TryGetSummationKind(out summationKind);
            StopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Both arguments are turned into text by interpolation before the call, so the list appears as
    /// whatever its ToString returns and the flag as True or False. The call then goes to __item3
    /// with the same arguments.
    /// </summary>
    public void SaveMask(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.TableView.Visualization.Substrings.IMaskSubstring> maskSubstrings, bool invalidSubstringIsMet)
    {
        string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.SaveMask";
        System.Text.StringBuilder ArgumentsStringBuilder = new();
        ArgumentsStringBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.TableView.Visualization.Substrings.IMaskSubstring> {nameof(maskSubstrings)} = {maskSubstrings} ");
        ArgumentsStringBuilder.Append($"bool {nameof(invalidSubstringIsMet)} = {invalidSubstringIsMet} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
        global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.SaveMask(maskSubstrings, invalidSubstringIsMet);
            StopWatch.Stop();
            // Void members log the return with only the elapsed time and no ReturnValue field.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item3. Any MaskChanged the inner object raises while handling this call
    /// reaches the proxy's subscribers through the handler attached in the constructor, with the
    /// proxy as sender.
    /// </summary>
    public void MaskIsChanged()
    {
        string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.MaskIsChanged";
        System.Text.StringBuilder ArgumentsStringBuilder = new();
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
        global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.MaskIsChanged();
            StopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item3 with no arguments. Only the call, its duration and any exception
    /// are logged.
    /// </summary>
    public void CloseFunctionsWindow()
    {
        string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.CloseFunctionsWindow";
        System.Text.StringBuilder ArgumentsStringBuilder = new();
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
        global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.CloseFunctionsWindow();
            StopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// IDataErrorInfo members go through __item0. Each read of Error produces its own pair of Debug
    /// entries, or a Warning if the inner getter throws.
    /// </summary>
    public string Error
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_Error";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                string __result = __item0.Error;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The column name is logged as given. A null columnName interpolates to empty text and is
    /// still passed to the inner indexer, which decides what to return.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_Item";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            ArgumentsStringBuilder.Append($"string {nameof(columnName)} = {columnName} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                string __result = __item0[columnName];
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Returns the inner object's counters view model itself, not a logging proxy around it, so
    /// calls made later on the returned object are not logged here.
    /// </summary>
    public Eldeza.TableView.Visualization.ViewModels.ITableViewCountersViewModel CountersViewModel
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_CountersViewModel";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.TableView.Visualization.ViewModels.ITableViewCountersViewModel __result = __item3.CountersViewModel;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The command object is returned exactly as the inner object provides it. Later Execute and
    /// CanExecute calls on it go straight to that command and bypass this proxy's logging.
    /// </summary>
    public System.Windows.Input.ICommand CheckMaskCommand
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_CheckMaskCommand";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Windows.Input.ICommand __result = __item3.CheckMaskCommand;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// As with CheckMaskCommand, only fetching the command is logged, not running it.
    /// </summary>
    public System.Windows.Input.ICommand ShowFunctionsListCommand
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_ShowFunctionsListCommand";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Windows.Input.ICommand __result = __item3.ShowFunctionsListCommand;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Forwarded through __item3. The enum value is logged and returned unchanged.
    /// </summary>
    public Eldeza.ModelsRepository.BasicData.SummationKind SummationKind
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_SummationKind";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.ModelsRepository.BasicData.SummationKind __result = __item3.SummationKind;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Forwarded through __item3. The mask object is returned as the inner object provides it, and
    /// the log records it through the ReturnValue placeholder.
    /// </summary>
    public Eldeza.TableView.TableViewPostSummationMask PostSummationMask
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_PostSummationMask";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.TableView.TableViewPostSummationMask __result = __item3.PostSummationMask;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Only the retrieval of the sequence is timed. If the sequence is evaluated lazily, its
    /// enumeration happens later in the caller, outside both the stopwatch and the log.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.TableView.Visualization.Substrings.IMaskSubstring> MaskSubstrings
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_MaskSubstrings";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Collections.Generic.IEnumerable<Eldeza.TableView.Visualization.Substrings.IMaskSubstring> __result = __item3.MaskSubstrings;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The only settable property on the proxy. Both accessors go to __item3 and each logs its own
    /// entries.
    /// </summary>
    public PostSummationMaskStatus MaskStatus
    {
        get
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.get_MaskStatus";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                PostSummationMaskStatus __result = __item3.MaskStatus;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, StopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        set
        {
            string MethodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersViewModel.set_MaskStatus";
            System.Text.StringBuilder ArgumentsStringBuilder = new();
            // The argument text names the fully qualified PostSummationMaskStatus type, followed
            // by the interpolated value.
            ArgumentsStringBuilder.Append($"Eldeza.TableView.Visualization.PostSummationMaskStatus {nameof(value)} = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, ArgumentsStringBuilder.ToString());
            global::System.Diagnostics.Stopwatch StopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The new status is written to the inner object. Any PropertyChanged it raises in
                // response reaches the proxy's subscribers through the forwarding handler, with
                // the proxy as sender.
                __item3.MaskStatus = value;
                StopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, StopWatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // A failing setter is logged as a Warning and rethrown, so the caller sees the
                // original exception.
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }
}
