/*
 * Logging proxy for an object that is at once a repository description router subscriber and an
 * event subscriber for two kinds of data cache entries, DWG view template and leader template
 * drawing data. One object is cast to each interface at construction. Subscribe and Priority
 * forward to the router-subscriber view, and the two explicit OnRaise implementations forward to
 * the matching event-subscriber view. Every call is wrapped the same way: a debug entry with the
 * arguments, the forwarded call timed by a stopwatch, and a debug entry with the result and
 * elapsed milliseconds. A synchronous throw is logged as a warning and rethrown.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Guard;
using Prisarix.Common.Logging;
using System.Threading.Tasks;

namespace Eldeza.Bim.Reactors
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentLeaderFamilyCustomPropertySetterReactor : IConcurrentRepositoryDescriptionRouterSubscriber, IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
	{
		private readonly IConcurrentEventSubscriber __item0;
		private readonly IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy> __item1;
		private readonly IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy> __item2;
		private readonly IConcurrentRepositoryDescriptionRouterSubscriber __item3;
		private readonly ILogger _logger;
		/// <summary>
		/// Takes object rather than one interface because the same instance must serve four
		/// interfaces. Each cast runs here, so a value lacking any of them fails with
		/// InvalidCastException at construction instead of on a later call.
		/// </summary>
		internal CallLoggerForConcurrentLeaderFamilyCustomPropertySetterReactor(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (IConcurrentEventSubscriber)__value;
			__item1 = (IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>)__value;
			__item2 = (IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>)__value;
			__item3 = (IConcurrentRepositoryDescriptionRouterSubscriber)__value;
		}

		/// <summary>
		/// Explicit implementation, reachable only through this interface type, which lets two
		/// OnRaise methods with the same signature coexist; this one forwards to __item1.
		/// </summary>
		Task IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
		{
			var methodName = "Eldeza.Bim.Reactors.ConcurrentLeaderFamilyCustomPropertySetterReactor.OnRaise";
			var stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// Only the synchronous part is timed and guarded: the elapsed time ends when the
				// Task is handed back, and an exception that later faults the Task is not caught
				// or logged here.
				Task returnValue = __item1.OnRaise(pack);
				stopwatch.Stop();
				// The return value logged is the Task object, not the result of the work it
				// represents.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <summary>
		/// Same pattern as the other OnRaise but forwards to __item2, the leader-template view;
		/// both log the same method name, so the entries are told apart only by the pack text.
		/// </summary>
		Task IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
		{
			var methodName = "Eldeza.Bim.Reactors.ConcurrentLeaderFamilyCustomPropertySetterReactor.OnRaise";
			var stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				Task returnValue = __item2.OnRaise(pack);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
		{
			var methodName = "Eldeza.Bim.Reactors.ConcurrentLeaderFamilyCustomPropertySetterReactor.Subscribe";
			var stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				__item3.Subscribe(router);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		public SubscriberPriority Priority
		{
			get
			{
				var methodName = "Eldeza.Bim.Reactors.ConcurrentLeaderFamilyCustomPropertySetterReactor.get_Priority";
				var stringBuilder = new StringBuilder();
				// No arguments exist for a getter, so the logged Arguments text is empty.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{
					// Priority and Subscribe both go through __item3, the router-subscriber view
					// of the wrapped object.
					var returnValue = __item3.Priority;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
					return returnValue;
				}
				catch (System.Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}
	}
}
