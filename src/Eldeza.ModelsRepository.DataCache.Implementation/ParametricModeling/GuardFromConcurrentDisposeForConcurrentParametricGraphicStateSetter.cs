/*
 * Wraps the parametric graphic state setter so that disposal waits for calls already in progress.
 * Each scheduling call runs inside a dispose-blocker scope, and DisposeAsync marks the manager
 * disposed, awaits WaitForAllScopesToCompleteAsync and then disposes the wrapped object.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class GuardFromConcurrentDisposeForConcurrentParametricGraphicStateSetter : IAsyncDisposable, IConcurrentParametricGraphicStateSetter
	{
		private readonly IAsyncDisposable _asyncDisposable;
		private readonly IConcurrentParametricGraphicStateSetter _stateSetter;
		private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

		internal GuardFromConcurrentDisposeForConcurrentParametricGraphicStateSetter(object __value)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			// Each wrapper owns its own scope manager, so blocking applies only to calls made
			// through this instance.
			_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
			_asyncDisposable = (IAsyncDisposable)__value;
			_stateSetter = (IConcurrentParametricGraphicStateSetter)__value;
		}

		public async ValueTask DisposeAsync()
		{
			// Only the call that succeeds in marking disposal goes on. A repeated or concurrent
			// call returns at once, without waiting for the first dispose to finish.
			if (!_disposeBlockerScopeManager.TryMarkDisposed())
				return;

			await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync().ConfigureAwait(false);
			await _asyncDisposable.DisposeAsync().ConfigureAwait(false);
		}

		public void ScheduleParametricGraphicStateUpdate(ProductInstanceId productInstanceId, byte[] data, IReadOnlyDictionary<string, string> variables)
		{
			// The using block ends the scope even when the inner call throws.
			using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				_stateSetter.ScheduleParametricGraphicStateUpdate(productInstanceId, data, variables);
			}
		}
	}
}
