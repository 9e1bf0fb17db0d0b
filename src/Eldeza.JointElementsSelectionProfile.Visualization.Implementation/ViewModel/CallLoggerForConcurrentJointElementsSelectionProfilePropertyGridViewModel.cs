/*
 * A logging proxy for a single object that acts as a property grid view model and raises change
 * notifications. The constructor casts that object to the profile grid interface, the general grid
 * interface and INotifyPropertyChanged, fails with InvalidCastException if any of them is missing,
 * and hooks its PropertyChanged event. ObjectDescription and PropertyGridEditorResolver are read
 * and written through the general grid interface. Each access is wrapped in debug logging with
 * timing, plus warning logging on exceptions.
 */
using NaturalSort.Extension;

using System;
using System.ComponentModel;
using System.Diagnostics;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

/// <summary>
/// Обёртка представления под свойства типоразмера продукции
/// </summary>
[InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentJointElementsSelectionProfilePropertyGridViewModel : System.ComponentModel.INotifyPropertyChanged, IConcurrentJointElementsSelectionProfilePropertyGridViewModel, IConcurrentPropertyGridViewModel
{
	private const string MethodNamePrefix = "Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.ConcurrentJointElementsSelectionProfilePropertyGridViewModel.";

	private readonly IConcurrentJointElementsSelectionProfilePropertyGridViewModel _profilePropertyGridViewModel;
	private readonly IConcurrentPropertyGridViewModel _propertyGridViewModel;
	private readonly INotifyPropertyChanged _notifier;
	private readonly ILogger _logger;

	/// <summary>
	/// Stores the handlers added through the explicit PropertyChanged event. The wrapped object's
	/// own handler list holds only this wrapper's relay.
	/// </summary>
	private event PropertyChangedEventHandler? _propertyChanged;

	/// <inheritdoc />
	event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
	{
		add
		{
			// Handlers are added here rather than on the wrapped object, so adding or removing one
			// through the proxy leaves the wrapped object's subscriptions untouched.
			CallLogged(
				MethodNamePrefix + "add_PropertyChanged",
				$"System.ComponentModel.PropertyChangedEventHandler? value = {value} ",
				() => _propertyChanged += value);
		}
		remove
		{
			CallLogged(
				MethodNamePrefix + "remove_PropertyChanged",
				$"System.ComponentModel.PropertyChangedEventHandler? value = {value} ",
				() => _propertyChanged -= value);
		}
	}

	internal CallLoggerForConcurrentJointElementsSelectionProfilePropertyGridViewModel(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		_profilePropertyGridViewModel = (IConcurrentJointElementsSelectionProfilePropertyGridViewModel)__value;
		_propertyGridViewModel = (IConcurrentPropertyGridViewModel)__value;
		_notifier = (INotifyPropertyChanged)__value;
		// This hook makes the relay work. It is made once per wrapper, so a single event on the
		// wrapped object reaches all proxy subscribers.
		_notifier.PropertyChanged += OnInnerPropertyChanged;
	}

	public ObjectDescription? ObjectDescription
	{
		get => CallLogged(MethodNamePrefix + "get_ObjectDescription", string.Empty, () => _propertyGridViewModel.ObjectDescription);
		// The new description is written to the wrapped object, and its log text comes from
		// interpolation, where null becomes empty.
		set => CallLogged(
			MethodNamePrefix + "set_ObjectDescription",
			$"Eldeza.PropertyPage.Interfaces.ObjectDescription? value = {value} ",
			() => _propertyGridViewModel.ObjectDescription = value);
	}

	public PropertyGridEditorResolver PropertyGridEditorResolver =>
		CallLogged(MethodNamePrefix + "get_PropertyGridEditorResolver", string.Empty, () => _propertyGridViewModel.PropertyGridEditorResolver);

	/// <summary>
	/// Raises the event again with this wrapper as the sender, so code subscribed to the proxy
	/// receives the proxy rather than the inner object.
	/// </summary>
	private void OnInnerPropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		_propertyChanged?.Invoke(this, e);
	}

	/// <summary>
	/// Starts timing after the call entry is logged. A thrown exception is logged as a warning and
	/// rethrown with its stack trace intact.
	/// </summary>
	private T CallLogged<T>(string methodName, string arguments, Func<T> call)
	{
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
		var stopwatch = Stopwatch.StartNew();
		try
		{
			var result = call();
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

	/// <summary>
	/// The counterpart for calls without a result, where the completion entry has only the elapsed
	/// milliseconds.
	/// </summary>
	private void CallLogged(string methodName, string arguments, Action call)
	{
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
		var stopwatch = Stopwatch.StartNew();
		try
		{
			call();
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
