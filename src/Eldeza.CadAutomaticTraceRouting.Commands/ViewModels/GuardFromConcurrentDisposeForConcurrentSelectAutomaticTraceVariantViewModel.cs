/*
 * Decorates the trace variant selection view model so that it is not disposed while one of its
 * members is being accessed. Each property accessor runs its inner call inside a dispose blocker
 * scope. Dispose first marks the wrapper as disposed, then waits for all open scopes to finish
 * before disposing the inner view model.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

/// <summary>
///     Guards <see cref="IConcurrentSelectAutomaticTraceVariantViewModel"/> from being disposed while it is in use.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentSelectAutomaticTraceVariantViewModel : IDisposable, IConcurrentSelectAutomaticTraceVariantViewModel
{
	private readonly IConcurrentSelectAutomaticTraceVariantViewModel _inner;
	private readonly IDisposable _disposable;
	private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

	/// <summary>
	///     Initializes a new instance of the <see cref="GuardFromConcurrentDisposeForConcurrentSelectAutomaticTraceVariantViewModel"/> class.
	/// </summary>
	/// <param name="value">Decorated view model.</param>
	internal GuardFromConcurrentDisposeForConcurrentSelectAutomaticTraceVariantViewModel(object value)
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
		// The value must implement both the view model interface and IDisposable; otherwise these
		// casts throw InvalidCastException.
		_inner = (IConcurrentSelectAutomaticTraceVariantViewModel)value;
		_disposable = (IDisposable)value;
	}

	/// <inheritdoc />
	public void Dispose()
	{
		// If the wrapper cannot be marked as disposed, Dispose returns without touching the inner
		// view model.
		if (!_disposeBlockerScopeManager.TryMarkDisposed())
		{
			return;
		}

		// Waiting here keeps the inner view model alive until every accessor already inside a
		// scope has returned.
		_disposeBlockerScopeManager.WaitForAllScopesToComplete();
		_disposable.Dispose();
	}

	/// <inheritdoc />
	public ConstantList<AutomaticTraceVariantViewModel> TraceVariants
	{
		get
		{
			// The scope covers only the read; the returned list is used after the scope has ended.
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return _inner.TraceVariants;
			}
		}
	}

	/// <inheritdoc />
	public AutomaticTraceVariantViewModel? SelectedTraceVariant
	{
		get
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return _inner.SelectedTraceVariant;
			}
		}
		set
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				_inner.SelectedTraceVariant = value;
			}
		}
	}

	/// <inheritdoc />
	public bool IsSelectionCanceled
	{
		get
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return _inner.IsSelectionCanceled;
			}
		}
		set
		{
			using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				_inner.IsSelectionCanceled = value;
			}
		}
	}
}
