/*
 * Wraps one event subscriber object so that its OnRaise handlers for property-changed and
 * reference-collection-item-changed event packs are logged. Each call writes the method name and
 * rendered pack at Debug level, times the delegated call with a Stopwatch, logs the returned Task
 * and elapsed milliseconds, or logs a synchronously thrown exception as a Warning and rethrows it.
 * The constructor casts the single wrapped object to four subscriber interfaces, and each OnRaise
 * overload forwards through the field whose type matches its pack argument. Timing and the catch
 * block cover only the synchronous part of a call, because the returned Task is passed back
 * without being awaited.
 */
using global::System;
using global::System.Diagnostics;
using global::System.Text;
using global::System.Threading;
using global::System.Threading.Tasks;
using global::System.Runtime.CompilerServices;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// This is the logging class by IConcurrentEventSubscriber`4&lt;Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,IConcurrentEventSubscriber`4&lt;Eldeza.ModelsRepository.Families.ICustomFamilyDescription, Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,IConcurrentEventSubscriber`4&lt;Eldeza.ModelsRepository.Families.ICustomFamilyDescription, Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
	/// It performs logging for methods invocations before and after the main job execution.
	/// All public methods and also the add event implementation methods are wrapped by corresponding logging methods.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough()]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
	internal sealed class CallLoggerForConcurrentCustomFamilyDataChangeReactor : global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
	{
		/// <summary>
		/// All four __item fields reference the same wrapped object, each typed as a different
		/// subscriber interface; the generic ones differ in the description type and the event-args
		/// type.
		/// </summary>
		private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

		/// <summary>
		/// Receives PropertyChangedEventArgs packs from the matching public OnRaise overload.
		/// </summary>
		private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

		/// <summary>
		/// Receives ReferenceCollectionFieldItemChangedEventArgs packs from the matching public
		/// OnRaise overload.
		/// </summary>
		private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;

		private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;

		private readonly global::Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// Creates new instance of ConcurrentCustomFamilyDataChangeReactor
		/// </summary>
		/// <param name="__value">initial value of the __item field</param>
		/// <param name="logger"></param>
		internal CallLoggerForConcurrentCustomFamilyDataChangeReactor(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			// Both arguments are checked for null before the logger is stored or any cast runs.
			global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;

			// Direct casts from object throw InvalidCastException when the wrapped object lacks
			// any of the four interfaces, so one instance must implement all of them; nothing is
			// subscribed here, so construction leaves the wrapped object untouched.
			__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;

			__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;

			__item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;

			__item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
		}

		#region Methods wrapped by logging

		/// <summary>
		/// Wrapper based on the method `System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack&lt;Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack)`
		/// </summary>
		/// <param name="pack"></param>
		/// <returns></returns>
		public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack)
		{
			// Both OnRaise overloads log the same method name; the argument text, which names the
			// pack's event-args type, is what tells their log lines apart.
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCustomFamilyDataChangeReactor.OnRaise";

			var arg = new StringBuilder();
			// The pack is rendered with its ToString before the try block, so an exception from
			// rendering escapes without the Warning line and the inner OnRaise is never called.
			arg.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var returnValue = __item2.OnRaise(pack);
				// The stopwatch stops as soon as the inner OnRaise hands back its Task, so the
				// logged time measures only the synchronous part; work still running, and any
				// fault stored in the Task, come after the "returns" line and are not seen by the
				// catch below.
				stopwatch.Stop();
				// ReturnValue is the Task object itself, so the logged value reflects its state at
				// that moment rather than a result.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception ex)
			{
				// Only exceptions thrown before the Task is returned reach this block, and throw;
				// rethrows them with the original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		/// <summary>
		/// Wrapper based on the method `System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack&lt;Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs> pack)`
		/// </summary>
		/// <param name="pack"></param>
		/// <returns></returns>
		public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs> pack)
		{
			var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCustomFamilyDataChangeReactor.OnRaise";

			var arg = new StringBuilder();
			arg.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arg.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// Same flow as the other overload, but forwarding through __item1 for
				// property-changed packs.
				var returnValue = __item1.OnRaise(pack);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}

		#endregion Methods wrapped by logging
	}
}
