/*
 * Wraps an object that implements the concurrent subscriber interface declared below and
 * IDisposable, and routes both OnRaise and Dispose through a shared DisposeBlockerScopeManager.
 * OnRaise forwards the event pack only inside a scope obtained from
 * BeginDisposeBlockerScopeOrThrow, which may throw rather than forward. Dispose calls
 * TryMarkDisposed and stops if it returns false. Otherwise it calls WaitForAllScopesToComplete and
 * only then disposes the wrapped object. These three steps must keep that order.
 */
#pragma warning disable CA1053 // Static holder types should not have default constructors
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable IDE0130 // Namespace does not match folder structure

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Prisarix.Scaffolding;
using System;
using System.Diagnostics;

namespace Eldeza.ProjectErrorsNotification
{
	#nullable enable

	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class GuardFromConcurrentDisposeForConcurrentProductCyclicDependenciesNotifier
		: IConcurrentEventSubscriber<IDataCacheEntry<IProjectProductCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
		, IDisposable
	{
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
		private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
		#nullable disable
		private readonly System.IDisposable __item2;
		#nullable enable
		/// <summary>
		/// Created once per wrapper in the constructor and shared between OnRaise and Dispose.
		/// </summary>
		private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

		/// <summary>
		/// Rejects a null argument, then casts the same object three times; an object lacking an
		/// interface fails here with InvalidCastException.
		/// </summary>
		internal GuardFromConcurrentDisposeForConcurrentProductCyclicDependenciesNotifier(object __value)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

			_disposeBlockerScopeManager = new DisposeBlockerScopeManager();

			__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
			__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item2 = (global::System.IDisposable)__value;
		}

		/// <summary>
		/// Implemented explicitly, so OnRaise is reachable only through a reference typed as this
		/// subscriber interface.
		/// </summary>
		System.Threading.Tasks.Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectProductCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
		{
			// The scope is disposed right after the Task is returned. It covers only the
			// synchronous part of the forwarded call.
			using (DisposeBlockerScope disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.OnRaise(pack);
			}
		}

		public void Dispose()
		{
			// When marking fails, Dispose returns without waiting and without disposing the
			// wrapped object.
			if (!_disposeBlockerScopeManager.TryMarkDisposed())
			{
				return;
			}

			// Waiting first keeps the wrapped object from being disposed before
			// WaitForAllScopesToComplete returns.
			_disposeBlockerScopeManager.WaitForAllScopesToComplete();
			__item2.Dispose();
		}
	}
}
