/*
 * Wraps one object that implements both IConcurrentNewLeaderTemplateViewModel and
 * INotifyPropertyChanged, forwarding every property access and event subscription to it and
 * writing a debug entry before each call and another after it with the elapsed milliseconds, plus
 * the result for getters. Each member follows the same pattern: build the member name and argument
 * text, log the call, start a Stopwatch, delegate to the wrapped object, then log the return. A
 * thrown exception is logged as a warning and rethrown unchanged. Property change notifications
 * raised by the wrapped object are re-raised from this wrapper through a private event, so
 * subscribers see the wrapper as the sender.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ProjectExplorer.ViewModels;

#region "Экземпляр с протоколированием межобъектного взаимодействия потребителя класса NewLeaderTemplateViewModel."
/// <summary>
/// Посредник модели представления создания шаблона выноски, протоколирующий вызовы.
/// </summary>
/// <remarks>
/// Посредник регистрирует все обращения к свойствам и событиям композированного объекта:
/// аргументы, возвращаемое значение, время выполнения и возникшие исключения.
/// </remarks>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentNewLeaderTemplateViewModel : IConcurrentNewLeaderTemplateViewModel, INotifyPropertyChanged
{
    /// <summary>
    /// _viewModel and _notifyPropertyChanged refer to the same wrapped object, seen through two
    /// different interfaces.
    /// </summary>
    private readonly IConcurrentNewLeaderTemplateViewModel _viewModel;
    private readonly INotifyPropertyChanged _notifyPropertyChanged;
    private readonly ILogger _logger;

    /// <summary>
    /// Holds the handlers added through the explicit PropertyChanged accessors; it is raised only
    /// from OnInnerPropertyChanged, never by the wrapped object directly.
    /// </summary>
    private event PropertyChangedEventHandler? PropertyChangedCore;

    event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            // The logged name is the wrapped type's accessor name, add_PropertyChanged, so log
            // entries read as calls on the wrapped view model rather than on this wrapper.
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentNewLeaderTemplateViewModel.add_PropertyChanged";
            StringBuilder arguments = new StringBuilder();
            // Interpolating the handler writes its ToString text, which for a delegate is its type
            // name; a null handler adds an empty value after the equals sign.
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                PropertyChangedCore += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                // The stopwatch is left running on this path, so no elapsed time is logged for a
                // failing call; the bare throw keeps the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        remove
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentNewLeaderTemplateViewModel.remove_PropertyChanged";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the event unchanged, as with any
                // C# event.
                PropertyChangedCore -= value;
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
    /// Casts __value to both interfaces, so an object lacking either one fails with
    /// InvalidCastException here rather than on first use. The wrapper subscribes to the wrapped
    /// object's PropertyChanged once, at construction, so notifications reach this wrapper even
    /// before anyone subscribes to it.
    /// </summary>
    internal CallLoggerForConcurrentNewLeaderTemplateViewModel(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _viewModel = (IConcurrentNewLeaderTemplateViewModel)__value;
        _notifyPropertyChanged = (INotifyPropertyChanged)__value;
        _notifyPropertyChanged.PropertyChanged += OnInnerPropertyChanged;
    }

    public string TemplateProductName
    {
        get
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentNewLeaderTemplateViewModel.get_TemplateProductName";
            StringBuilder arguments = new StringBuilder();
            // Getters take no arguments, so the argument text logged with the call is empty.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                string result = _viewModel.TemplateProductName;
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
        set
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentNewLeaderTemplateViewModel.set_TemplateProductName";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"string value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The setter forwards the value unchanged; any validation or change notification
                // is left to the wrapped object.
                _viewModel.TemplateProductName = value;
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

    public LeaderType LeaderType
    {
        get
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentNewLeaderTemplateViewModel.get_LeaderType";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                LeaderType result = _viewModel.LeaderType;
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
        set
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentNewLeaderTemplateViewModel.set_LeaderType";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.BasicData.LeaderType value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                _viewModel.LeaderType = value;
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

    public IReadOnlyList<LeaderType> LeaderTypes
    {
        get
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentNewLeaderTemplateViewModel.get_LeaderTypes";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                IReadOnlyList<LeaderType> result = _viewModel.LeaderTypes;
                stopwatch.Stop();
                // The list reference is handed to the logger as is; this code neither copies it
                // nor writes out its items.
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

    private void OnInnerPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Passing this instead of sender makes the wrapper the event source, so a handler that
        // compares sender with the object it bound to sees the wrapper; the event arguments are
        // forwarded unchanged.
        PropertyChangedCore?.Invoke(this, e);
    }
}
#endregion
