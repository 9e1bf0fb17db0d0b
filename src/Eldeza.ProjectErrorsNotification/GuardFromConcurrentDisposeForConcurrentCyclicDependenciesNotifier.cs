/*
 * Wraps a cyclic dependency notifier so that it is not disposed while one of its event handlers is
 * running. Event calls are forwarded inside a dispose-blocker scope. Dispose marks the wrapper as
 * disposed, waits for open scopes, and only then disposes the wrapped object.
 */
#nullable enable

using System.Diagnostics;
using Prisarix.Scaffolding;

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ProjectErrorsNotification;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentCyclicDependenciesNotifier<TData, TProjectData>
	: IDisposable,
		IConcurrentEventSubscriber<IDataCacheEntry<TProjectData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
		IConcurrentEventSubscriber
	where TData : class
	where TProjectData : class
{
	private readonly IConcurrentEventSubscriber _subscriber;
	private readonly IConcurrentEventSubscriber<IDataCacheEntry<TProjectData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> _typedSubscriber;
	private readonly IDisposable _disposable;
	private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

	internal GuardFromConcurrentDisposeForConcurrentCyclicDependenciesNotifier(object target)
	{
		Guard.ThrowIf.Argument.IsNull(target, nameof(target));

		_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
		// The target must implement all three interfaces, and any one it lacks makes its cast
		// throw InvalidCastException here.
		_subscriber = (IConcurrentEventSubscriber)target;
		_typedSubscriber = (IConcurrentEventSubscriber<IDataCacheEntry<TProjectData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)target;
		_disposable = (IDisposable)target;
	}

	Task IConcurrentEventSubscriber<IDataCacheEntry<TProjectData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(
		EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		// Once Dispose has marked the wrapper as disposed, this call throws instead of reaching
		// the target.
		using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
		{
			return _typedSubscriber.OnRaise(pack);
		}
	}

	public void Dispose()
	{
		// When the mark fails, the call returns without touching the target, so a second Dispose
		// does nothing.
		if (!_disposeBlockerScopeManager.TryMarkDisposed())
		{
			return;
		}

		_disposeBlockerScopeManager.WaitForAllScopesToComplete();
		_disposable.Dispose();
	}
}
