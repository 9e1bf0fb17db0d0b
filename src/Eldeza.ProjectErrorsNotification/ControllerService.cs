/*
 * Wraps two notifier objects, each with its own pair of pass-through proxies for the same
 * subscriber interfaces. One proxy logs every OnRaise and Dispose call: entry with arguments at
 * Debug, then the return value and elapsed milliseconds, or a Warning before rethrowing. The other
 * proxy keeps Dispose from running while an OnRaise call is still inside the wrapped object. Every
 * proxy holds one object passed in as object and cast to each interface it forwards. No other
 * state is shared between proxies.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Prisarix.Scaffolding;
using Prisarix.Common.Guard;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.EventBroker.Strategies;

namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// Forwards OnRaise and Dispose to the wrapped notifier unchanged and adds Debug and Warning
/// logging around each call.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSheetStampViolationsNotifier : IDisposable, IConcurrentEventSubscriber<IDataCacheEntry<ProjectSheetStampChecksData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
{
	/// <summary>
	/// These three fields all refer to the same constructor argument, one per interface. A cast
	/// that fails throws InvalidCastException here at construction, not at the first forwarded
	/// call.
	/// </summary>
	private readonly IConcurrentEventSubscriber _subscriber;
	private readonly IConcurrentEventSubscriber<IDataCacheEntry<ProjectSheetStampChecksData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy> _typedSubscriber;
	private readonly IDisposable _disposable;
	private readonly ILogger _logger;

	/// <summary>
	/// Both arguments must be non-null, and __value must implement all three interfaces or one of
	/// the casts below throws.
	/// </summary>
	internal CallLoggerForConcurrentSheetStampViolationsNotifier(object __value, ILogger logger)
	{
		ThrowIf.Argument.IsNull(__value);
		ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_subscriber = (IConcurrentEventSubscriber)__value;
		_typedSubscriber = (IConcurrentEventSubscriber<IDataCacheEntry<ProjectSheetStampChecksData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>)__value;
		_disposable = (IDisposable)__value;
	}

	Task IConcurrentEventSubscriber<IDataCacheEntry<ProjectSheetStampChecksData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
	{
		// The name logged is the wrapped notifier's method, not this proxy's, so log lines
		// identify the real target.
		string methodName = "Eldeza.ProjectErrorsNotification.ConcurrentSheetStampViolationsNotifier.OnRaise";
		StringBuilder arguments = new StringBuilder();
		// The pack is formatted through string interpolation, so its ToString text is logged; a
		// null pack becomes an empty string rather than an error.
		arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		// The stopwatch stops once the Task is returned, so the logged time covers only the
		// synchronous part of OnRaise. Work after the wrapped method's first await is not counted.
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			// Only exceptions thrown before the Task is returned reach the catch below. A fault
			// stored inside the returned Task passes through unlogged.
			Task result = _typedSubscriber.OnRaise(pack);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw rethrows the original exception with its stack trace, so callers see
			// the same failure as without the proxy.
			throw;
		}
	}

	public void Dispose()
	{
		string methodName = "Eldeza.ProjectErrorsNotification.ConcurrentSheetStampViolationsNotifier.Dispose";
		// Dispose takes no parameters, so the logged arguments text is empty; the builder only
		// keeps the log format the same as OnRaise.
		StringBuilder arguments = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			_disposable.Dispose();
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}
}

/// <summary>
/// Lets OnRaise calls and Dispose run on different threads without the wrapped notifier being
/// disposed while a call is inside it.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentSheetStampViolationsNotifier : IDisposable, IConcurrentEventSubscriber<IDataCacheEntry<ProjectSheetStampChecksData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
{
	private readonly IConcurrentEventSubscriber _subscriber;
	private readonly IConcurrentEventSubscriber<IDataCacheEntry<ProjectSheetStampChecksData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy> _typedSubscriber;
	private readonly IDisposable _disposable;
	private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

	internal GuardFromConcurrentDisposeForConcurrentSheetStampViolationsNotifier(object __value)
	{
		ThrowIf.Argument.IsNull(__value);

		// Each proxy creates its own manager, so blocking and disposal state are tracked per
		// instance.
		_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
		_subscriber = (IConcurrentEventSubscriber)__value;
		_typedSubscriber = (IConcurrentEventSubscriber<IDataCacheEntry<ProjectSheetStampChecksData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>)__value;
		_disposable = (IDisposable)__value;
	}

	Task IConcurrentEventSubscriber<IDataCacheEntry<ProjectSheetStampChecksData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
	{
		// The scope is released when the using block exits, which is as soon as the wrapped
		// OnRaise returns its Task. Asynchronous work still pending in that Task is not covered,
		// and Dispose may go ahead while it runs.
		using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
		{
			return _typedSubscriber.OnRaise(pack);
		}
	}

	public void Dispose()
	{
		// If TryMarkDisposed returns false, Dispose returns at once without waiting or disposing
		// the wrapped object again.
		if (!_disposeBlockerScopeManager.TryMarkDisposed())
		{
			return;
		}
		// The order matters: mark first, then wait for open scopes, then dispose. This lets any
		// OnRaise already inside a scope finish against a live object before the wrapped object is
		// disposed.
		_disposeBlockerScopeManager.WaitForAllScopesToComplete();
		_disposable.Dispose();
	}
}

/// <summary>
/// Same logging pattern as the sheet-stamp proxy, for the view-clip cyclic-dependency notifier.
/// Events here carry TopLevelDataCacheChangedEventArgs under the timer publication strategy.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentViewClipReferenceCyclicDependenciesNotifier : IDisposable, IConcurrentEventSubscriber<IDataCacheEntry<IProjectViewClipReferenceCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
{
	private readonly IConcurrentEventSubscriber _subscriber;
	private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProjectViewClipReferenceCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> _typedSubscriber;
	private readonly IDisposable _disposable;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentViewClipReferenceCyclicDependenciesNotifier(object __value, ILogger logger)
	{
		ThrowIf.Argument.IsNull(__value);
		ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_subscriber = (IConcurrentEventSubscriber)__value;
		_typedSubscriber = (IConcurrentEventSubscriber<IDataCacheEntry<IProjectViewClipReferenceCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
		_disposable = (IDisposable)__value;
	}

	Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectViewClipReferenceCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		// As above, the logged name refers to the wrapped notifier, not to this proxy.
		string methodName = "Eldeza.ProjectErrorsNotification.ConcurrentViewClipReferenceCyclicDependenciesNotifier.OnRaise";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			// The elapsed time and the catch cover only the call up to the returned Task, not its
			// later completion.
			Task result = _typedSubscriber.OnRaise(pack);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	public void Dispose()
	{
		string methodName = "Eldeza.ProjectErrorsNotification.ConcurrentViewClipReferenceCyclicDependenciesNotifier.Dispose";
		// The arguments text stays empty because Dispose has no parameters.
		StringBuilder arguments = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			_disposable.Dispose();
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}
}

/// <summary>
/// Same dispose guard as the sheet-stamp proxy, applied to the view-clip cyclic-dependency
/// notifier.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentViewClipReferenceCyclicDependenciesNotifier : IDisposable, IConcurrentEventSubscriber<IDataCacheEntry<IProjectViewClipReferenceCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
{
	private readonly IConcurrentEventSubscriber _subscriber;
	private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProjectViewClipReferenceCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> _typedSubscriber;
	private readonly IDisposable _disposable;
	private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

	internal GuardFromConcurrentDisposeForConcurrentViewClipReferenceCyclicDependenciesNotifier(object __value)
	{
		ThrowIf.Argument.IsNull(__value);

		_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
		_subscriber = (IConcurrentEventSubscriber)__value;
		_typedSubscriber = (IConcurrentEventSubscriber<IDataCacheEntry<IProjectViewClipReferenceCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
		_disposable = (IDisposable)__value;
	}

	Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectViewClipReferenceCyclicDependenciesData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		// The scope covers only the synchronous call, so a Dispose waiting on it resumes once the
		// Task has been handed back.
		using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
		{
			return _typedSubscriber.OnRaise(pack);
		}
	}

	public void Dispose()
	{
		// A false result from TryMarkDisposed makes this Dispose do nothing further.
		if (!_disposeBlockerScopeManager.TryMarkDisposed())
		{
			return;
		}
		// Waiting before disposing keeps the wrapped notifier alive for OnRaise calls that entered
		// their scope before the mark.
		_disposeBlockerScopeManager.WaitForAllScopesToComplete();
		_disposable.Dispose();
	}
}
