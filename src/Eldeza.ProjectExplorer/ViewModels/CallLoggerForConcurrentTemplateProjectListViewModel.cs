/*
 * Wraps one object that serves as the template-project list view model, a property-change source,
 * a template-directory event subscriber and an async disposable. Each member is forwarded to that
 * object, with Debug logging of the call, its arguments, its result and its elapsed milliseconds,
 * and Warning logging of any exception before it is rethrown. The constructor casts the single
 * target to every interface it forwards and hooks its PropertyChanged once. The wrapper keeps its
 * own PropertyChanged subscribers and re-raises inner notifications to them with itself as sender.
 * Timing covers the whole awaited disposal but only the synchronous part of OnRaise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.Project;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Common.Logging;
using TemplateDirectorySubscriber = Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.Project.ProjectTemplateDirectoryUpdatedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>;

namespace Eldeza.ProjectExplorer.ViewModels;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTemplateProjectListViewModel : IAsyncDisposable, IConcurrentTemplateProjectListViewModel, INotifyPropertyChanged, TemplateDirectorySubscriber, IConcurrentEventSubscriber
{
		/// <summary>
		/// Every interface field refers to the same target object; each cast runs in the
		/// constructor.
		/// </summary>
		private readonly IAsyncDisposable _disposable;
		private readonly IConcurrentEventSubscriber _subscriber;
		private readonly TemplateDirectorySubscriber _templateDirectorySubscriber;
		private readonly IConcurrentTemplateProjectListViewModel _viewModel;
		private readonly INotifyPropertyChanged _propertyNotifier;
		private readonly ILogger _logger;

		/// <summary>
		/// Holds subscribers added through this wrapper; they are reached only through
		/// OnInnerPropertyChanged and are never attached to the inner object.
		/// </summary>
		private event PropertyChangedEventHandler _propertyChanged;

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
				add
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentTemplateProjectListViewModel.add_PropertyChanged";
						StringBuilder arguments = new StringBuilder();
						arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								_propertyChanged += value;
								stopwatch.Stop();
								_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
						}
						catch (Exception exception)
						{
								_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
								throw;
						}
				}
				remove
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentTemplateProjectListViewModel.remove_PropertyChanged";
						StringBuilder arguments = new StringBuilder();
						arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								_propertyChanged -= value;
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
		/// Re-raises each inner PropertyChanged with the wrapper as sender, so listeners see the
		/// object they subscribed to; the PropertyChangedEventArgs pass through unchanged.
		/// </summary>
		private void OnInnerPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
				_propertyChanged?.Invoke(this, args);
		}

		internal CallLoggerForConcurrentTemplateProjectListViewModel(object __value, ILogger logger)
		{
				Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
				Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
				_logger = logger;
				// If the target lacks any of these interfaces, the matching cast throws
				// InvalidCastException, so construction fails instead of a later call.
				_disposable = (IAsyncDisposable)__value;
				_subscriber = (IConcurrentEventSubscriber)__value;
				_templateDirectorySubscriber = (TemplateDirectorySubscriber)__value;
				_viewModel = (IConcurrentTemplateProjectListViewModel)__value;
				_propertyNotifier = (INotifyPropertyChanged)__value;
				_propertyNotifier.PropertyChanged += OnInnerPropertyChanged;
		}

		/// <summary>
		/// Because the inner disposal is awaited, the logged time covers the whole disposal, and an
		/// exception from the awaited ValueTask reaches the catch and is logged.
		/// </summary>
		public async ValueTask DisposeAsync()
		{
				string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentTemplateProjectListViewModel.DisposeAsync";
				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				Stopwatch stopwatch = Stopwatch.StartNew();
				try
				{
						// ConfigureAwait(false) means the completion logging may run on a
						// thread-pool thread instead of the caller's context.
						await _disposable.DisposeAsync().ConfigureAwait(false);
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
		/// The inner Task is returned without being awaited. The elapsed time therefore measures
		/// only until the Task is handed back, and the logged ReturnValue is the Task object
		/// itself. A fault that appears only when the Task completes bypasses the catch and is not
		/// logged here.
		/// </summary>
		public Task OnRaise(EventPack<ProjectTemplateDirectoryUpdatedEventArgs> pack)
		{
				string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentTemplateProjectListViewModel.OnRaise";
				StringBuilder arguments = new StringBuilder();
				// The pack enters the argument text through its ToString.
				arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.Project.ProjectTemplateDirectoryUpdatedEventArgs> pack = {pack} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				Stopwatch stopwatch = Stopwatch.StartNew();
				try
				{
						Task result = _templateDirectorySubscriber.OnRaise(pack);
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

		public IReadOnlyList<ContextMenuItem> TemplateProjects
		{
				get
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentTemplateProjectListViewModel.get_TemplateProjects";
						StringBuilder arguments = new StringBuilder();
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								// The list reference is returned as is, so later reads of its
								// items go straight to the inner list without logging.
								IReadOnlyList<ContextMenuItem> result = _viewModel.TemplateProjects;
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
}
