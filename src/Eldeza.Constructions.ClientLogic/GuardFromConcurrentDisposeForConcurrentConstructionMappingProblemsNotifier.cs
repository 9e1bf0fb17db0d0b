/*
 * Wraps an object that is both IDisposable and a concurrent subscriber to project construction
 * mapping cache changes, keeping its Dispose apart from any OnRaise call in progress. OnRaise runs
 * inside a scope taken from a DisposeBlockerScopeManager. Dispose first marks the manager
 * disposed, then waits for open scopes to finish, and only then disposes the inner object.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Prisarix.Scaffolding;
using System;
using System.Threading.Tasks;

namespace Eldeza.Constructions.ClientLogic;
#pragma warning disable CA1502, CA1812, CA1813, CS1591, CS0168, CS0169, IDE0005, IDE1006

[Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
sealed class GuardFromConcurrentDisposeForConcurrentConstructionMappingProblemsNotifier : IDisposable, IConcurrentEventSubscriber<IDataCacheEntry<ProjectConstructionMappingsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
	internal GuardFromConcurrentDisposeForConcurrentConstructionMappingProblemsNotifier(object __value)
	{
		Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
		__item0 = (IConcurrentEventSubscriber)__value;
		__item1 = (IConcurrentEventSubscriber<IDataCacheEntry<ProjectConstructionMappingsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
		__item2 = (IDisposable)__value;
	}
	private readonly IConcurrentEventSubscriber __item0;
	private readonly IConcurrentEventSubscriber<IDataCacheEntry<ProjectConstructionMappingsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
	private readonly IDisposable __item2; private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

	public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
	{
		// The scope ends when this method returns the Task, not when the Task completes. Work that
		// continues asynchronously after the return is therefore not covered by the scope.
		using (var scope = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
		{
			return __item1.OnRaise(pack);
		}
	}

	public void Dispose()
	{
		// When TryMarkDisposed returns false, Dispose leaves without waiting and without disposing
		// the inner object.
		if (!this._disposeBlockerScopeManager.TryMarkDisposed())
			return;
		this._disposeBlockerScopeManager.WaitForAllScopesToComplete();
		__item2.Dispose();
	}
}
