/*
 * Wraps a single object that implements the profile view model, the template tree view model and
 * INotifyPropertyChanged, and sends every property read, method call and event subscription
 * through a logging helper. The constructor casts that one object to all three interfaces, so an
 * object lacking any of them fails with InvalidCastException there. Change notifications from the
 * wrapped object are raised again by this wrapper, so handlers attached through the proxy see the
 * proxy as the sender.
 */
using NaturalSort.Extension;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Core.Wpf;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

/// <summary>
/// Представление, позволяющее управлять правилами, влияющими на результат подбора типоразметров продукции
/// </summary>
[InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentEditJointElementsSelectionProfileViewModel : IConcurrentEditJointElementsSelectionProfileViewModel, IConcurrentEditTemplateConfigurationTreeViewModel, INotifyPropertyChanged
{
	private const string MethodNamePrefix = "Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.ConcurrentEditJointElementsSelectionProfileViewModel.";

	private readonly IConcurrentEditJointElementsSelectionProfileViewModel _profileViewModel;
	private readonly IConcurrentEditTemplateConfigurationTreeViewModel _treeViewModel;
	private readonly INotifyPropertyChanged _notifier;
	private readonly ILogger _logger;

	/// <summary>
	/// Holds the handlers subscribed through the explicit interface event. They are kept here and
	/// never attached to the wrapped object directly.
	/// </summary>
	private event PropertyChangedEventHandler? _propertyChanged;

	/// <inheritdoc />
	event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
	{
		add
		{
			// Subscribing and unsubscribing are logged like any other call and change only the
			// backing event.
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

	internal CallLoggerForConcurrentEditJointElementsSelectionProfileViewModel(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		_profileViewModel = (IConcurrentEditJointElementsSelectionProfileViewModel)__value;
		_treeViewModel = (IConcurrentEditTemplateConfigurationTreeViewModel)__value;
		_notifier = (INotifyPropertyChanged)__value;
		// One subscription here relays each inner event to every handler in the backing event, and
		// from now on the wrapped object keeps a reference to this wrapper.
		_notifier.PropertyChanged += OnInnerPropertyChanged;
	}

	public ITemplateConfigurationState GetCurrentState()
	{
		// The method has no parameters, so the argument text is empty and only the name, result
		// and time are logged.
		return CallLogged(MethodNamePrefix + "GetCurrentState", string.Empty, () => _treeViewModel.GetCurrentState());
	}

	/// <summary>
	/// Each read, including repeated reads from bindings, produces a call entry and a return entry
	/// in the log.
	/// </summary>
	public IConcurrentJointElementsSelectionProfilePropertyGridViewModel PropertyGridViewModel =>
		CallLogged(MethodNamePrefix + "get_PropertyGridViewModel", string.Empty, () => _profileViewModel.PropertyGridViewModel);

	public IEditJointElementsSelectionRulesViewModel SelectionRulesViewModel =>
		CallLogged(MethodNamePrefix + "get_SelectionRulesViewModel", string.Empty, () => _profileViewModel.SelectionRulesViewModel);

	public IReadOnlyList<FilteringTreeViewItemNode> ElementsTemplate =>
		CallLogged(MethodNamePrefix + "get_ElementsTemplate", string.Empty, () => _profileViewModel.ElementsTemplate);

	public ITemplateConfigurationTreeViewItem? SelectedTreeItem
	{
		get => CallLogged(MethodNamePrefix + "get_SelectedTreeItem", string.Empty, () => _profileViewModel.SelectedTreeItem);
		// The new value appears in the argument text through interpolation, so null shows as an
		// empty slot.
		set => CallLogged(
			MethodNamePrefix + "set_SelectedTreeItem",
			$"Eldeza.TemplateConfigurationTreeView.ITemplateConfigurationTreeViewItem? value = {value} ",
			() => _profileViewModel.SelectedTreeItem = value);
	}

	public ConstantList<string> ProfileIssues =>
		CallLogged(MethodNamePrefix + "get_ProfileIssues", string.Empty, () => _profileViewModel.ProfileIssues);

	public IModalWindowService ModalWindowService =>
		CallLogged(MethodNamePrefix + "get_ModalWindowService", string.Empty, () => _treeViewModel.ModalWindowService);

	/// <summary>
	/// Passes the inner event arguments on unchanged but uses this wrapper as the sender. With no
	/// subscribers, the null-conditional call does nothing.
	/// </summary>
	private void OnInnerPropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		_propertyChanged?.Invoke(this, e);
	}

	/// <summary>
	/// Times only the wrapped delegate. On failure it logs a warning without elapsed time and
	/// rethrows with the original stack trace.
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
	/// Follows the same sequence for calls without a result, so the completion entry carries only
	/// the elapsed time.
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
