/*
 * Forwards OnRaise and Dispose to a wrapped object cast to the typed concurrent subscriber
 * interface and IDisposable, using one DisposeBlockerScopeManager to coordinate them. OnRaise
 * opens a scope around the forwarded call; opening it can throw, in which case nothing is
 * forwarded. Dispose tries to mark the manager as disposed and returns if that fails. Otherwise it
 * waits for the manager's scopes and then disposes the wrapped object.
 */
#pragma warning disable CA1053 // Static holder types should not have default constructors
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable IDE0130 // Namespace does not match folder structure

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Scaffolding;
using System;
using System.Diagnostics;

namespace Eldeza.ProjectErrorsNotification
{
	#nullable enable

	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class GuardFromConcurrentDisposeForConcurrentProductInstancesWithMultipleDwgViewLayoutsNotifier
		: IConcurrentEventSubscriber<IDataCacheEntry<ProductInstancesOnViewWithMultipleDwgViewLayouts>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
		, IDisposable
	{
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
		#nullable disable
		private readonly System.IDisposable __item2;
		#nullable enable
		/// <summary>
		/// Shared state between OnRaise and Dispose; each wrapper instance builds its own.
		/// </summary>
		private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

		/// <summary>
		/// The null check comes first. The three casts then target one object, so a type mismatch
		/// throws InvalidCastException during construction.
		/// </summary>
		internal GuardFromConcurrentDisposeForConcurrentProductInstancesWithMultipleDwgViewLayoutsNotifier(object __value)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

			_disposeBlockerScopeManager = new DisposeBlockerScopeManager();

			__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
			__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item2 = (global::System.IDisposable)__value;
		}

		public System.Threading.Tasks.Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
		{
			// The scope ends when the Task is returned, so asynchronous work inside the Task runs
			// outside it.
			using (DisposeBlockerScope disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.OnRaise(pack);
			}
		}

		public void Dispose()
		{
			// If TryMarkDisposed returns false, this call leaves the wrapped object undisposed.
			if (!_disposeBlockerScopeManager.TryMarkDisposed())
			{
				return;
			}

			// The wrapped object is disposed only after WaitForAllScopesToComplete has returned.
			_disposeBlockerScopeManager.WaitForAllScopesToComplete();
			__item2.Dispose();
		}
	}
}
