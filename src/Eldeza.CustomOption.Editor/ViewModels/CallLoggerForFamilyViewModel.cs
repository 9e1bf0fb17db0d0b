/*
 * Wraps an object that implements both IFamilyViewModel and INotifyPropertyChanged and forwards
 * every interface member to it, writing a debug entry before each call and another with the
 * elapsed milliseconds after it. Property reads go through Get, which also logs the returned
 * value, while methods, setters and event accessors go through Call, which logs a preformatted
 * argument string. Any exception from the wrapped object is logged as a warning and rethrown.
 * Property-change notifications raised by the wrapped object are re-raised with this wrapper as
 * sender.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using Eldeza.Interceptors;
using Eldeza.CustomOption.Editor.ViewsSettings;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Logging;

namespace Eldeza.CustomOption.Editor.ViewModels;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForFamilyViewModel : IFamilyViewModel, INotifyPropertyChanged
{
    /// <summary>
    /// Joined with an accessor name such as "get_Properties", this gives the method name written in
    /// every log entry.
    /// </summary>
    private const string Prefix = "Eldeza.CustomOption.Editor.ViewModels.FamilyViewModel.";

    private readonly IFamilyViewModel _familyViewModel;
    private readonly INotifyPropertyChanged _notifyPropertyChanged;
    private readonly ILogger _logger;

    /// <summary>
    /// Holds the handlers added through the interface event below; notifications from the wrapped
    /// object are relayed to them.
    /// </summary>
    private event PropertyChangedEventHandler _propertyChanged;

    /// <summary>
    /// Adding or removing a handler is itself logged through Call, and the handler is stored in
    /// _propertyChanged rather than on the wrapped object.
    /// </summary>
    event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
    {
        add => Call(Prefix + "add_PropertyChanged",
            $"System.ComponentModel.PropertyChangedEventHandler? value = {value} ",
            () => _propertyChanged += value);
        remove => Call(Prefix + "remove_PropertyChanged",
            $"System.ComponentModel.PropertyChangedEventHandler? value = {value} ",
            () => _propertyChanged -= value);
    }

    /// <summary>
    /// The null checks run before the casts, so a null target raises an argument error while a
    /// non-null target lacking either interface raises InvalidCastException.
    /// </summary>
    internal CallLoggerForFamilyViewModel(object target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target, nameof(target));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _familyViewModel = (IFamilyViewModel)target;
        _notifyPropertyChanged = (INotifyPropertyChanged)target;
        // The wrapped object keeps a reference to this wrapper through this subscription for as
        // long as it stays subscribed.
        _notifyPropertyChanged.PropertyChanged += OnTargetPropertyChanged;
    }

    private void OnTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Passing this instead of sender makes subscribers see the wrapper as the source; with no
        // handlers attached the call is skipped.
        _propertyChanged?.Invoke(this, e);
    }

    public void SelectedFamilyChanged(IDataCacheEntry<IFamilyFacadeData> facadeDataCache)
    {
        Call(Prefix + "SelectedFamilyChanged",
            $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>? facadeDataCache = {facadeDataCache} ",
            () => _familyViewModel.SelectedFamilyChanged(facadeDataCache));
    }

    public void UpdateProperties(InstanceId familyDescriptionId)
    {
        Call(Prefix + "UpdateProperties",
            $"Eldeza.ModelsRepository.DataProvider.InstanceId familyDescriptionId = {familyDescriptionId} ",
            () => _familyViewModel.UpdateProperties(familyDescriptionId));
    }

    public ObservableCollection<IPropertyViewModel> Properties =>
        Get(Prefix + "get_Properties", () => _familyViewModel.Properties);

    public IPropertyViewModel SelectedProperty
    {
        get => Get(Prefix + "get_SelectedProperty", () => _familyViewModel.SelectedProperty);
        set => Call(Prefix + "set_SelectedProperty",
            $"Eldeza.CustomOption.Editor.ViewModels.IPropertyViewModel? value = {value} ",
            () => _familyViewModel.SelectedProperty = value);
    }

    public PropertyListEditorControlSettings Settings
    {
        get => Get(Prefix + "get_Settings", () => _familyViewModel.Settings);
        set => Call(Prefix + "set_Settings",
            $"Eldeza.CustomOption.Editor.ViewsSettings.PropertyListEditorControlSettings? value = {value} ",
            () => _familyViewModel.Settings = value);
    }

    public bool IsEditable =>
        Get(Prefix + "get_IsEditable", () => _familyViewModel.IsEditable);

    public ICommand AddPropertyCommand =>
        Get(Prefix + "get_AddPropertyCommand", () => _familyViewModel.AddPropertyCommand);

    public ICommand RemovePropertyCommand =>
        Get(Prefix + "get_RemovePropertyCommand", () => _familyViewModel.RemovePropertyCommand);

    /// <summary>
    /// Logs the call, runs the action and logs the elapsed milliseconds only on success; on failure
    /// the warning is written and the bare throw rethrows with the original stack trace.
    /// </summary>
    private void Call(string methodName, string arguments, Action action)
    {
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            action();
            // Stopping before the log call keeps the logging itself out of the measured time.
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
    /// Passes an empty argument string because getters take no parameters; the result goes to the
    /// logger as ReturnValue and is returned unchanged.
    /// </summary>
    private T Get<T>(string methodName, Func<T> getter)
    {
        _logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            T result = getter();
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
