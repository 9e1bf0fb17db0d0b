/*
 * Wraps an aggregated decorator so that disposal cannot overlap its calls. Each forwarded call
 * runs inside a dispose-blocker scope. Dispose first marks the wrapper disposed, then waits for
 * open scopes before disposing the wrapped object.
 */
using System;
using System.Diagnostics;
using Eldeza.Container;
using System.Collections.Generic;
using Prisarix.Scaffolding;

namespace Eldeza.CadPlatform.Implementation.DecoratorRestorers
{
	using Eldeza.Interceptors;

	#region ConcurrentAggregatedCadServiceDecorator<TService>

	[DebuggerStepThrough]
	[InterceptorProxyClass]
	public sealed class GuardFromConcurrentDisposeForConcurrentAggregatedCadServiceDecorator<TService> : IDisposable, IConcurrentAggregatedCadServiceDecorator<TService>
	{
		private readonly IConcurrentAggregatedCadServiceDecorator<TService> __item0;
		private readonly IDisposable __item1;

		private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

		internal GuardFromConcurrentDisposeForConcurrentAggregatedCadServiceDecorator(object __value)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			// Each wrapper owns its own scope manager, so blocking applies per wrapped instance.
			_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
			__item0 = (IConcurrentAggregatedCadServiceDecorator<TService>)__value;
			__item1 = (IDisposable)__value;
		}

		public void AddDecorators(IReadOnlyList<IDecorator<TService>> decoratorsToAdd)
		{
			// The scope stays open until the method returns, including when the wrapped call
			// throws, because using disposes it either way.
			using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
			__item0.AddDecorators(decoratorsToAdd);
		}

		public void RemoveDecorators(IReadOnlyList<IDecorator<TService>> decoratorsToRemove)
		{
			using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
			__item0.RemoveDecorators(decoratorsToRemove);
		}

		public TService Decorate(TService service)
		{
			using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
			return __item0.Decorate(service);
		}

		public void Dispose()
		{
			// When marking fails, Dispose returns without waiting or disposing, so only a call
			// that marks the wrapper goes on to dispose the inner object.
			if (!_disposeBlockerScopeManager.TryMarkDisposed())
				return;
			_disposeBlockerScopeManager.WaitForAllScopesToComplete();
            __item1.Dispose();
		}
	}
	#endregion
}
