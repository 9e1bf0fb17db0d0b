/*
 * Wraps one event-subscriber object and forwards its two OnRaise overloads to it. Each call is
 * logged at debug level with the event pack, the returned task and the elapsed time, and a warning
 * is logged before rethrowing if the call throws. The constructor casts the wrapped object to four
 * subscriber interfaces: one non-generic, and three that pair a sender type with an event-args
 * type and two strategy types. Each OnRaise forwards through the field whose interface matches its
 * event-args type.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[DebuggerStepThrough]
	[InterceptorProxyClass()]
	internal sealed class CallLoggerForConcurrentProductManufacturerFamilyDataCacheController : global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
	{
		/// <summary>
		/// Four views of the one wrapped object. The two OnRaise methods forward through __item1
		/// and __item2.
		/// </summary>
		private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
		private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
		private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
		private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
		private readonly global::Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// The null checks on both arguments run first, so a null __value fails before any cast.
		/// __value must implement all four interfaces, or a cast below throws InvalidCastException.
		/// </summary>
		internal CallLoggerForConcurrentProductManufacturerFamilyDataCacheController(object __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull<object>(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
			_logger = logger;
			__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
			__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
			__item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
		}
		/// <summary>
		/// Forwarded through __item1, the view typed for ICustomFamily senders with
		/// InstancePropertyChangedEventArgs.
		/// </summary>
		public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCacheController.OnRaise";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// The stopwatch stops as soon as OnRaise hands back its Task, so the logged time
				// covers only the work done before that return, not the task's completion.
				// Likewise, only exceptions thrown before the task is returned reach the catch
				// below; one that faults the task later does not.
				var returnValue = __item1.OnRaise(pack);
				stopwatch.Stop();
				// The Task itself is logged as the return value, so the entry shows the task
				// object, not any outcome of the event handling.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				// The bare throw keeps the original stack trace, so the caller sees the same
				// exception after the warning entry.
				throw;
			}
		}
		/// <summary>
		/// Forwarded through __item2, the view typed for IReadOnlyCustomFamilyDescription senders
		/// with ReferenceCollectionFieldItemChangedEventArgs. It logs under the same name as the
		/// other overload, so only the argument text, which spells out the pack type, tells the two
		/// apart.
		/// </summary>
		public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductManufacturerFamilyDataCacheController.OnRaise";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var returnValue = __item2.OnRaise(pack);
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
	}
}
