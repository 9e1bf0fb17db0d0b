/*
 * Wraps one object that implements both IPropertyViewModel and INotifyPropertyChanged, and
 * forwards every IPropertyViewModel member to it. Each call is logged at debug level with its
 * arguments, and again on return with its result and elapsed milliseconds. If the call throws, the
 * exception is logged at warning level and rethrown. The constructor casts the single wrapped
 * object once per interface and hooks its PropertyChanged, so change notifications are re-raised
 * from the proxy. The proxy's own subscribers are kept in a private backing event rather than
 * handed to the wrapped object.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CommonValueObjects;
using System.ComponentModel;

// Этот исходный код создан автоматически, не изменяйте его

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <summary>
/// Прокси, журналирующий вызовы <see cref="IPropertyViewModel"/>
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
public sealed class CallLoggerForPropertyViewModel : Eldeza.CustomOption.Editor.ViewModels.IPropertyViewModel, global::System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// Implemented explicitly, so the event can be reached only through an INotifyPropertyChanged
    /// reference. Handlers added here are stored on this proxy, not on the wrapped object.
    /// </summary>
    event global::System.ComponentModel.PropertyChangedEventHandler? global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
    {
        // Logs the subscription, then combines the handler into the backing event. A null handler
        // leaves the invocation list unchanged, and adding the same handler twice makes it run
        // twice per notification.
        add
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.add_PropertyChanged";
            var arguments = new global::System.Text.StringBuilder();
            // Interpolating a delegate prints its ToString, which is its type name. A null handler
            // prints as empty text, giving "value =  " in the log.
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                // Logs at warning level, then rethrows with "throw;" so the caller receives the
                // original exception with its stack trace. On this path the stopwatch is left
                // running and no elapsed time is logged.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        // Removing a handler that was never added, or a null handler, leaves the backing event
        // unchanged and does not throw. If a handler was added twice, one removal takes out only
        // its last occurrence.
        remove
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.remove_PropertyChanged";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Backing event holding the proxy's own subscribers. In this class it is raised only by the
    /// forwarding handler below.
    /// </summary>
    event global::System.ComponentModel.PropertyChangedEventHandler? __System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
    /// <summary>
    /// Receives the wrapped object's change notifications and re-raises them with this proxy as
    /// sender, keeping the same event args and therefore the same property name. A listener that
    /// compares the sender with the object it bound to therefore sees the proxy. With no
    /// subscribers, the null-conditional invoke does nothing.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
    {
        __System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// The wrapped instance viewed as INotifyPropertyChanged; it is used only to hook the change
    /// event in the constructor.
    /// </summary>
    private readonly global::System.ComponentModel.INotifyPropertyChanged __item0;
    /// <summary>
    /// The same wrapped instance viewed as IPropertyViewModel; every forwarded member calls through
    /// this field.
    /// </summary>
    private readonly global::Eldeza.CustomOption.Editor.ViewModels.IPropertyViewModel __item1;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Initializes a new instance of the  class.
    /// </summary>

    internal CallLoggerForPropertyViewModel
    (
        global::System.Object __value // __value
    , global::Prisarix.Common.Logging.ILogger logger
    )
    {
        // Both arguments are checked before any field is set, so a null fails construction before
        // the wrapped object is hooked.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;

        // Direct casts throw InvalidCastException when the object lacks either interface, so the
        // wrapped instance must implement both. Afterwards both fields reference that one object.
        __item0 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
        __item1 = (global::Eldeza.CustomOption.Editor.ViewModels.IPropertyViewModel)__value;
        // After this subscription the wrapped object holds a delegate to this proxy for as long as
        // the subscription stays attached.
        __item0.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
    }

    public void Update
    (
        IPropertyData data // data
    , Eldeza.ModelsRepository.DataProvider.InstanceId familyDescriptionId // familyDescriptionId
    , bool isEditable // isEditable
    )
    {
        // The name recorded in the log is PropertyViewModel.Update, not this proxy's own member
        // name, so entries read as calls on that class.
        const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.Update";
        var arguments = new global::System.Text.StringBuilder();
        // Each argument is appended through its ToString followed by a space. For a call with
        // isEditable true, the text therefore ends "bool isEditable = True ".
        arguments.Append($"Eldeza.ModelsRepository.BasicData.IPropertyData data = {data} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId familyDescriptionId = {familyDescriptionId} ");
        arguments.Append($"bool isEditable = {isEditable} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts after the call entry is written, so the elapsed time covers only the
        // forwarded call. ElapsedMilliseconds is whole milliseconds, so a call taking 0.7 ms logs
        // as 0.
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The three arguments are passed through unchanged. The success entry is written only
            // after the wrapped Update returns, and any exception goes straight to the catch.
            __item1.Update(data, familyDescriptionId, isEditable);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Read-only through the proxy: the getter returns the wrapped value unchanged after logging
    /// it.
    /// </summary>
    public bool IsEditable
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_IsEditable";
            var arguments = new global::System.Text.StringBuilder();
            // Getters take no arguments, so the Arguments value in this entry is empty text.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool returnValue;
                returnValue = __item1.IsEditable;
                stopwatch.Stop();
                // The result is logged before it is returned, as a separate template property next
                // to the elapsed time.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    public bool IsCustomEnumType
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_IsCustomEnumType";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool returnValue;
                returnValue = __item1.IsCustomEnumType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The command object is returned as it is. Executing or querying it afterwards goes straight
    /// to the wrapped object's command and is not logged by this proxy.
    /// </summary>
    public ICommand EditCustomEnum
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_EditCustomEnum";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                ICommand returnValue;
                returnValue = __item1.EditCustomEnum;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Both accessors forward to the wrapped object. Any PropertyChanged the wrapped setter raises
    /// reaches proxy subscribers through the re-raising handler.
    /// </summary>
    public string Name
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_Name";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                string returnValue;
                returnValue = __item1.Name;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        set
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.set_Name";
            var arguments = new global::System.Text.StringBuilder();
            // A null name is logged as empty text, just like an empty string, so the two cases
            // look the same in the log.
            arguments.Append($"string value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The proxy adds no checks of its own, so an invalid value is handled only by the
                // wrapped setter. Any exception that setter throws is logged and rethrown.
                __item1.Name = value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Forwards both accessors to the wrapped object with the same logging pattern as Name.
    /// </summary>
    public string CategoryName
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_CategoryName";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                string returnValue;
                returnValue = __item1.CategoryName;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        // The value is logged before it is assigned, so the call entry appears even when the
        // wrapped setter throws.
        set
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.set_CategoryName";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"string value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item1.CategoryName = value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Forwards both accessors to the wrapped object with the same logging pattern as Name.
    /// </summary>
    public string Clarification
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_Clarification";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                string returnValue;
                returnValue = __item1.Clarification;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        // Logged first, then passed unchanged to the wrapped setter; null and empty values look
        // alike in the log text.
        set
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.set_Clarification";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"string value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item1.Clarification = value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The list is returned as the wrapped object supplied it. Reads made later through that list
    /// reference bypass this proxy and are not logged.
    /// </summary>
    public IReadOnlyList<CustomEnumValue> RangeValidValues
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_RangeValidValues";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                IReadOnlyList<CustomEnumValue> returnValue;
                returnValue = __item1.RangeValidValues;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Type is the only read-write member here whose value is a definition object rather than text.
    /// </summary>
    public ITypeDefinition Type
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_Type";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                ITypeDefinition returnValue;
                returnValue = __item1.Type;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        set
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.set_Type";
            var arguments = new global::System.Text.StringBuilder();
            // The definition is logged through its ToString, so what appears depends on that
            // type's override.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ITypeDefinition value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Assigned without conversion; any change notification the wrapped setter raises
                // is re-raised by the proxy.
                __item1.Type = value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Read-only through the proxy: the identifier is returned unchanged after it is logged.
    /// </summary>
    public DataValueFieldId Id
    {
        get
        {
            const string methodName = "Eldeza.CustomOption.Editor.ViewModels.PropertyViewModel.get_Id";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                DataValueFieldId returnValue;
                returnValue = __item1.Id;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                // As in every member, the warning entry carries the exception, and "throw;"
                // rethrows it with its stack trace intact.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
