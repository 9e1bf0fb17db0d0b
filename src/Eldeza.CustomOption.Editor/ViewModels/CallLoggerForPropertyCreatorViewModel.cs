/*
 * Wraps an object that implements both IPropertyCreatorViewModel and INotifyPropertyChanged,
 * forwarding every member to it with a debug entry before and after each call. Reads go through
 * Get, which logs the returned value; the setter and event accessors go through Call, which logs a
 * formatted argument string. Exceptions are logged as warnings and rethrown, and the wrapped
 * object's property-change notifications are re-raised with this wrapper as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CustomOption.Editor.ViewModels;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForPropertyCreatorViewModel : IPropertyCreatorViewModel, INotifyPropertyChanged
{
    /// <summary>
    /// Joined with names such as "get_SelectedType" to form the logged method name.
    /// </summary>
    private const string Prefix = "Eldeza.CustomOption.Editor.ViewModels.PropertyCreatorViewModel.";

    private readonly INotifyPropertyChanged _notifyPropertyChanged;
    private readonly IPropertyCreatorViewModel _propertyCreatorViewModel;
    private readonly ILogger _logger;

    private event PropertyChangedEventHandler _propertyChanged;

    /// <summary>
    /// Subscriptions are logged and kept in _propertyChanged, not passed on to the wrapped object.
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
    /// A null target or logger fails the guards first; a target missing either interface then fails
    /// one of the casts.
    /// </summary>
    internal CallLoggerForPropertyCreatorViewModel(object target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target, nameof(target));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _notifyPropertyChanged = (INotifyPropertyChanged)target;
        _propertyCreatorViewModel = (IPropertyCreatorViewModel)target;
        _notifyPropertyChanged.PropertyChanged += OnTargetPropertyChanged;
    }

    private void OnTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Replaces the sender with this wrapper; nothing is invoked when no handler is attached.
        _propertyChanged?.Invoke(this, e);
    }

    public IReadOnlyList<ITypeDefinition> TypeDefinitions =>
        Get(Prefix + "get_TypeDefinitions", () => _propertyCreatorViewModel.TypeDefinitions);

    public ITypeDefinition SelectedType
    {
        get => Get(Prefix + "get_SelectedType", () => _propertyCreatorViewModel.SelectedType);
        set => Call(Prefix + "set_SelectedType",
            $"Eldeza.ModelsRepository.DataProvider.ITypeDefinition? value = {value} ",
            () => _propertyCreatorViewModel.SelectedType = value);
    }

    /// <summary>
    /// Elapsed time is logged only when the action completes; an exception is logged as a warning
    /// and rethrown by the bare throw with its stack trace intact.
    /// </summary>
    private void Call(string methodName, string arguments, Action action)
    {
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            action();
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
    /// Logs an empty argument string for parameterless reads, then logs the result with its elapsed
    /// milliseconds before returning it unchanged.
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
