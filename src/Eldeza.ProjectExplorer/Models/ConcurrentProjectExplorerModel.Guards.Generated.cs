/*
 * Wraps an object that is both a concurrent subscriber for four event types and disposable,
 * forwarding each OnRaise overload and Dispose to it so that disposal cannot overlap a running
 * call. The constructor casts the object once per interface and creates a scope manager that all
 * five methods share. Each OnRaise opens a scope, calls the wrapped handler and closes the scope
 * when it returns. Dispose marks the manager, waits for open scopes to close, and only then
 * disposes the wrapped instance.
 */
using Eldeza.Interceptors;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.EventBroker.Strategies;
using Prisarix.Scaffolding;
using Eldeza.ProductSelectionSet;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.Models
{
    /// <summary>
    /// Dispose guard: each call opens a blocker scope, and Dispose waits for all open scopes before
    /// disposing the wrapped instance.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
	internal sealed class GuardFromConcurrentDisposeForConcurrentProjectExplorerModel : IDisposable,
	    IConcurrentEventSubscriber<object, ViewActivatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
	    IConcurrentEventSubscriber<object, ViewSelectionSetChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
	    IConcurrentEventSubscriber<object, ProductSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
	    IConcurrentEventSubscriber<object, ViewSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
	{
		private readonly IConcurrentEventSubscriber __item0;
		private readonly IConcurrentEventSubscriber<object, ProductSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item1;
		private readonly IConcurrentEventSubscriber<object, ViewActivatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item2;
		private readonly IConcurrentEventSubscriber<object, ViewSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item3;
		private readonly IConcurrentEventSubscriber<object, ViewSelectionSetChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item4;
		private readonly IDisposable __item5;
		private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
		internal GuardFromConcurrentDisposeForConcurrentProjectExplorerModel(Object __value)
		{
			// A null value would pass every interface cast as null, so this check makes a missing
			// instance fail here rather than inside the first forwarded call.
			Prisarix.Scaffolding.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			// Each proxy creates its own manager, so scopes are counted per wrapped instance, and
			// a Dispose on one proxy never waits for calls on another.
			_disposeBlockerScopeManager = new Prisarix.Scaffolding.DisposeBlockerScopeManager();
			__item0 = (IConcurrentEventSubscriber)__value;
			__item1 = (IConcurrentEventSubscriber<object, ProductSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
			__item2 = (IConcurrentEventSubscriber<object, ViewActivatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
			__item3 = (IConcurrentEventSubscriber<object, ViewSelectionInTreeRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
			__item4 = (IConcurrentEventSubscriber<object, ViewSelectionSetChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
			__item5 = (IDisposable)__value;
		}
		public Task OnRaise(EventPack<ProductSelectionInTreeRequestedEventArgs> pack)
		{
			// Throws if disposal has already begun; the scope closes when the method returns,
			// which is before any returned task finishes.
			using var __guardFromConcurrentDispose_scopeStore = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
			// The using declaration closes the scope even when the wrapped handler throws, so a
			// failed call cannot leave Dispose waiting forever.
			return __item1.OnRaise(pack);
		}
		public Task OnRaise(EventPack<ViewActivatedEventArgs> pack)
		{
			using var __guardFromConcurrentDispose_scopeStore = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
			return __item2.OnRaise(pack);
		}
		public Task OnRaise(EventPack<ViewSelectionInTreeRequestedEventArgs> pack)
		{
			using var __guardFromConcurrentDispose_scopeStore = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
			return __item3.OnRaise(pack);
		}
		public Task OnRaise(EventPack<ViewSelectionSetChangedEventArgs> pack)
		{
			using var __guardFromConcurrentDispose_scopeStore = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
			return __item4.OnRaise(pack);
		}
		/// <summary>
		/// Dispose opens no scope of its own, so it is not counted among the scopes it waits for.
		/// </summary>
		public void Dispose()
		{
			// Only the first Dispose proceeds; repeated or concurrent calls return at once.
			if (!_disposeBlockerScopeManager.TryMarkDisposed()) return;
			// Blocks until every in-flight call has left its scope, so the wrapped instance is
			// never disposed mid-call.
			_disposeBlockerScopeManager.WaitForAllScopesToComplete();
			// If this throws, the manager is already marked disposed, so a second Dispose returns
			// at once and does not dispose the wrapped instance again.
			__item5.Dispose();
		}
	}
}
