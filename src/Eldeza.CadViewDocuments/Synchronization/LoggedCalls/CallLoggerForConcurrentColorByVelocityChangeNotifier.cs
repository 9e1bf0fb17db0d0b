/*
 * Wraps one object that is both an instance update notifier and an event subscriber and forwards
 * its calls. Each call is logged at debug level with its arguments and elapsed milliseconds. A
 * thrown exception is logged as a warning and rethrown. The constructor casts the wrapped object
 * to each interface. It also subscribes to the object's InstancesChanged and re-raises it through
 * the wrapper's own private event, with the wrapper as sender. Handlers added through the wrapper
 * are therefore stored in that private event and never reach the wrapped object directly.
 */
using System.Collections.Immutable;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ParametricModeling.DataDefinition;
using Eldeza.ParametricModeling.PersistentCaches;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Synchronization.LoggedCalls;

#region Logger injection

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class
	CallLoggerForConcurrentColorByVelocityChangeNotifier : IConcurrentInstanceUpdateNotifier,
	IConcurrentEventSubscriber<IDataCacheEntry<IColorByVelocityData>, AnyLevelDataCacheChangedEventArgs,
		IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
	private readonly IConcurrentEventSubscriber __item0;

	private readonly IConcurrentEventSubscriber<IDataCacheEntry<IColorByVelocityData>,
		AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;

	private readonly IConcurrentInstanceUpdateNotifier __item2;

	private readonly ILogger _logger;

	/// <summary>
	/// The cast fails with InvalidCastException unless __value implements all three interfaces.
	/// </summary>
	internal CallLoggerForConcurrentColorByVelocityChangeNotifier(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;

		__item0 = (IConcurrentEventSubscriber)__value;
		__item1 = (IConcurrentEventSubscriber<IDataCacheEntry<IColorByVelocityData>, AnyLevelDataCacheChangedEventArgs,
			IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
		__item2 = (IConcurrentInstanceUpdateNotifier)__value;

		// This subscription is made once and kept for the wrapper's lifetime, so every change the
		// wrapped notifier reports is passed on.
		__item2.InstancesChanged +=
			Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged;
	}

	#region Type members implementation

	/// <summary>
	/// Explicit implementation: the event can be reached only through
	/// IConcurrentInstanceUpdateNotifier.
	/// </summary>
	event EventHandler<ConstantSet<InstanceId>>? IConcurrentInstanceUpdateNotifier.InstancesChanged
	{
		add
		{
			// The logged name is the one written here, not this class's name.
			var methodName =
				"Eldeza.CadViewDocuments.Synchronization.ConcurrentColorByVelocityChangeNotifier.add_InstancesChanged";
			var interceptedArgumentsStringBuilder = new StringBuilder();
			interceptedArgumentsStringBuilder.Append(
				$"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName,
				interceptedArgumentsStringBuilder.ToString());

			var stopwatch = Stopwatch.StartNew();
			try
			{
				Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged += value;
				// Elapsed time is logged only on success. The failure path logs just the
				// exception.
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName,
					stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw rethrows the same exception with its original stack trace.
				throw;
			}
		}
		remove
		{
			var methodName =
				"Eldeza.CadViewDocuments.Synchronization.ConcurrentColorByVelocityChangeNotifier.remove_InstancesChanged";
			var interceptedArgumentsStringBuilder = new StringBuilder();
			interceptedArgumentsStringBuilder.Append(
				$"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName,
				interceptedArgumentsStringBuilder.ToString());

			var stopwatch = Stopwatch.StartNew();
			try
			{
				Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged -= value;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName,
					stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
	{
		var methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentColorByVelocityChangeNotifier.OnRaise";
		var interceptedArgumentsStringBuilder = new StringBuilder();
		interceptedArgumentsStringBuilder.Append(
			$"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName,
			interceptedArgumentsStringBuilder.ToString());

		var stopwatch = Stopwatch.StartNew();
		try
		{
			// The timing covers only the call up to the moment it returns its Task, not the Task's
			// completion. The logged return value is the Task object itself.
			var result = __item1.OnRaise(pack);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
				stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	#endregion

	#region Type members

	/// <summary>
	/// This holds the handlers added through the wrapper. It is raised only by the forwarding
	/// handler below.
	/// </summary>
	private event EventHandler<ConstantSet<InstanceId>>?
		Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged;

	private void Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged(object? sender, ConstantSet<InstanceId> e)
	{
		// The sender is replaced with the wrapper, so subscribers never see the wrapped object as
		// the source.
		Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged?.Invoke(this, e);
	}

	#endregion
}

#endregion
