/*
 * Passes OnRaise and Dispose through to a wrapped object that implements the typed concurrent
 * subscriber interface and IDisposable, coordinating the two through one
 * DisposeBlockerScopeManager. OnRaise opens a scope from the manager around the forwarded call;
 * BeginDisposeBlockerScopeOrThrow can throw instead of forwarding. Dispose first asks the manager
 * to mark it disposed and returns at once if that fails. Otherwise it waits on the manager and
 * then disposes the wrapped object.
 */
#pragma warning disable CA1053 // Static holder types should not have default constructors
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable IDE0130 // Namespace does not match folder structure

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.OldFamilies;
using Prisarix.Scaffolding;
using System;
using System.Diagnostics;

namespace Eldeza.ProjectErrorsNotification
{
	#nullable enable

	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class GuardFromConcurrentDisposeForConcurrentOldMeshesNotifier
		: IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithOldMeshesData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
		, IDisposable
	{
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldMeshesData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
		#nullable disable
		private readonly System.IDisposable __item2;
		#nullable enable
		/// <summary>
		/// Shared by OnRaise and Dispose. It is created in the constructor, so each wrapper
		/// instance has its own.
		/// </summary>
		private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

		internal GuardFromConcurrentDisposeForConcurrentOldMeshesNotifier(object __value)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

			_disposeBlockerScopeManager = new DisposeBlockerScopeManager();

			__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
			__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldMeshesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item2 = (global::System.IDisposable)__value;
		}

		System.Threading.Tasks.Task IConcurrentEventSubscriber<IDataCacheEntry<IProductsWithOldMeshesData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
		{
			// The scope is disposed as soon as the Task is returned. It therefore spans only the
			// synchronous part of the call, not the Task's completion.
			using (DisposeBlockerScope disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.OnRaise(pack);
			}
		}

		public void Dispose()
		{
			// When TryMarkDisposed returns false, this call neither waits nor disposes the wrapped
			// object.
			if (!_disposeBlockerScopeManager.TryMarkDisposed())
			{
				return;
			}

			// The wait comes before the dispose; reversing them would dispose the wrapped object
			// before WaitForAllScopesToComplete returns.
			_disposeBlockerScopeManager.WaitForAllScopesToComplete();
			__item2.Dispose();
		}
	}
}
