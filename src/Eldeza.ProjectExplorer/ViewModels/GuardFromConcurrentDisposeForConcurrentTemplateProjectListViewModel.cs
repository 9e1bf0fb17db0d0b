/*
 * Wraps the template-project list view model so that disposing it waits for calls already in
 * progress to finish. Each forwarded member runs inside a scope opened on a
 * DisposeBlockerScopeManager owned by this wrapper. DisposeAsync first marks the manager disposed,
 * then waits for all open scopes to complete, and only then disposes the inner object.
 * PropertyChanged is relayed through the wrapper's own subscriber list with the wrapper as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.Project;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Scaffolding;
using TemplateDirectorySubscriber = Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.Project.ProjectTemplateDirectoryUpdatedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>;

namespace Eldeza.ProjectExplorer.ViewModels;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentTemplateProjectListViewModel : IAsyncDisposable, IConcurrentTemplateProjectListViewModel, INotifyPropertyChanged, TemplateDirectorySubscriber, IConcurrentEventSubscriber
{
		private readonly IAsyncDisposable _disposable;
		private readonly IConcurrentEventSubscriber _subscriber;
		private readonly TemplateDirectorySubscriber _templateDirectorySubscriber;
		private readonly IConcurrentTemplateProjectListViewModel _viewModel;
		private readonly INotifyPropertyChanged _propertyNotifier;
		/// <summary>
		/// Created in the constructor, so each wrapper tracks only its own scopes and shares the
		/// manager with no other object.
		/// </summary>
		private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

		private event PropertyChangedEventHandler _propertyChanged;

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
				add
				{
						// The scope covers only the edit of the wrapper's own subscriber list.
						using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
						{
								_propertyChanged += value;
						}
				}
				remove
				{
						using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
						{
								_propertyChanged -= value;
						}
				}
		}

		/// <summary>
		/// Relaying an inner notification opens no scope; only the add, remove, OnRaise and
		/// TemplateProjects paths do.
		/// </summary>
		private void OnInnerPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
				_propertyChanged?.Invoke(this, args);
		}

		internal GuardFromConcurrentDisposeForConcurrentTemplateProjectListViewModel(object __value)
		{
				Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
				_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
				_disposable = (IAsyncDisposable)__value;
				_subscriber = (IConcurrentEventSubscriber)__value;
				_templateDirectorySubscriber = (TemplateDirectorySubscriber)__value;
				_viewModel = (IConcurrentTemplateProjectListViewModel)__value;
				_propertyNotifier = (INotifyPropertyChanged)__value;
				_propertyNotifier.PropertyChanged += OnInnerPropertyChanged;
		}

		public async ValueTask DisposeAsync()
		{
				// When TryMarkDisposed returns false the call returns at once, so a second caller
				// does not wait for a disposal already under way.
				if (!_disposeBlockerScopeManager.TryMarkDisposed())
				{
						return;
				}
				// Waiting before disposing keeps the inner object alive until every scope opened
				// earlier has ended, including an awaited OnRaise.
				await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync().ConfigureAwait(false);
				await _disposable.DisposeAsync().ConfigureAwait(false);
		}

		public async Task OnRaise(EventPack<ProjectTemplateDirectoryUpdatedEventArgs> pack)
		{
				using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
				{
						// The scope closes only when the Task completes, so the inner object is
						// not disposed while asynchronous work is still running.
						await _templateDirectorySubscriber.OnRaise(pack).ConfigureAwait(false);
				}
		}

		public IReadOnlyList<ContextMenuItem> TemplateProjects
		{
				get
				{
						using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
						{
								// The scope ends when the getter returns, so it covers reading the
								// list reference but not any later use of the list.
								return _viewModel.TemplateProjects;
						}
				}
		}
}
