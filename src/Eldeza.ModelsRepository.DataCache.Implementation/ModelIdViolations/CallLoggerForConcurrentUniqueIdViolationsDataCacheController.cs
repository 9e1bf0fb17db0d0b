/*
 * Wraps an object implementing the unique-id-violations subscriptions and logs every event call it
 * forwards. The constructor casts the wrapped object to each subscriber interface once. Each
 * OnRaise logs the pack at debug level, times the inner call, and logs the returned Task with the
 * elapsed milliseconds; on an exception it logs a warning and rethrows. The three overloads differ
 * only in the pack type and the inner reference they call.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Eldeza.Interceptors;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations;

/// <summary>
/// The debugger steps over this wrapper's code, so stepping goes straight into the wrapped handler.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentUniqueIdViolationsDataCacheController : IConcurrentEventSubscriber<IRepositoryDataProvider ,ModelAddedEventArgs,IPublicationByTimerStrategy,IAnyThreadExecutorStrategy> ,IConcurrentEventSubscriber ,IConcurrentEventSubscriber<IRepositoryDataProvider ,ModelRemovedEventArgs,IPublicationByTimerStrategy,IAnyThreadExecutorStrategy> ,IConcurrentEventSubscriber<ConcurrentUniqueIdViolationsDataCacheController ,InvalidateUniqueViolationsEventArgs,ILoopPublishStrategy,IAnyThreadExecutorStrategy> 
	{
		private readonly IConcurrentEventSubscriber __item0;
		private readonly IConcurrentEventSubscriber<ConcurrentUniqueIdViolationsDataCacheController ,InvalidateUniqueViolationsEventArgs,ILoopPublishStrategy,IAnyThreadExecutorStrategy> __item1;
		private readonly IConcurrentEventSubscriber<IRepositoryDataProvider ,ModelAddedEventArgs,IPublicationByTimerStrategy,IAnyThreadExecutorStrategy> __item2;
		private readonly IConcurrentEventSubscriber<IRepositoryDataProvider ,ModelRemovedEventArgs,IPublicationByTimerStrategy,IAnyThreadExecutorStrategy> __item3;
		private readonly ILogger _logger;

		/// <summary>
		/// Each cast throws InvalidCastException if the wrapped object lacks that interface, so a
		/// wrong object fails here rather than at the first event.
		/// </summary>
		internal CallLoggerForConcurrentUniqueIdViolationsDataCacheController([NotNull] object __value,[NotNull] ILogger logger)
		 	{
		 		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
				Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
				this._logger = logger;
				__item0 = (IConcurrentEventSubscriber)__value;
__item1 = (IConcurrentEventSubscriber<ConcurrentUniqueIdViolationsDataCacheController ,InvalidateUniqueViolationsEventArgs,ILoopPublishStrategy,IAnyThreadExecutorStrategy> )__value;
__item2 = (IConcurrentEventSubscriber<IRepositoryDataProvider ,ModelAddedEventArgs,IPublicationByTimerStrategy,IAnyThreadExecutorStrategy> )__value;
__item3 = (IConcurrentEventSubscriber<IRepositoryDataProvider ,ModelRemovedEventArgs,IPublicationByTimerStrategy,IAnyThreadExecutorStrategy> )__value;
			}
		public Task OnRaise([NotNull] EventPack<InvalidateUniqueViolationsEventArgs> pack)
				{
					// All three overloads log the same method name; log lines tell them apart only
					// by the argument text.
					const string method = "Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations.ConcurrentUniqueIdViolationsDataCacheController.OnRaise";
					StringBuilder argsString = new();
					// The pack is rendered through its ToString, so what appears in the log
					// depends on that type's formatting.
					argsString.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations.InvalidateUniqueViolationsEventArgs> {nameof(pack)} = {pack} ");
					_logger.Debug("{MethodName} is called {Arguments}", method, argsString.ToString());
					Stopwatch sw = Stopwatch.StartNew();
					try
					{
						// The Task is returned without being awaited. The elapsed time therefore
						// covers only the call up to its return, and the catch sees only
						// exceptions thrown before a Task is produced; faults stored in the Task
						// are not logged here.
						var result =  __item1.OnRaise( pack );
						sw.Stop();
						_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, result, sw.ElapsedMilliseconds);
						return result;
					}
					catch(Exception ex)
					{
						_logger.Warning("{MethodName} throws {@Exception}", method, ex);
						// A bare throw keeps the original stack trace, so callers see the wrapped
						// handler's exception unchanged.
						throw;
					}
				}
public Task OnRaise([NotNull] EventPack<ModelAddedEventArgs> pack)
				{
					const string method = "Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations.ConcurrentUniqueIdViolationsDataCacheController.OnRaise";
					StringBuilder argsString = new();
					argsString.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ModelAddedEventArgs> {nameof(pack)} = {pack} ");
					_logger.Debug("{MethodName} is called {Arguments}", method, argsString.ToString());
					Stopwatch sw = Stopwatch.StartNew();
					try
					{
						// Same as the invalidation overload, but forwards model-added packs to the
						// matching subscriber reference.
						var result =  __item2.OnRaise( pack );
						sw.Stop();
						_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, result, sw.ElapsedMilliseconds);
						return result;
					}
					catch(Exception ex)
					{
						_logger.Warning("{MethodName} throws {@Exception}", method, ex);
						throw;
					}
				}
public Task OnRaise([NotNull] EventPack<ModelRemovedEventArgs> pack)
				{
					const string method = "Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations.ConcurrentUniqueIdViolationsDataCacheController.OnRaise";
					StringBuilder argsString = new();
					argsString.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ModelRemovedEventArgs> {nameof(pack)} = {pack} ");
					_logger.Debug("{MethodName} is called {Arguments}", method, argsString.ToString());
					Stopwatch sw = Stopwatch.StartNew();
					try
					{
						// Forwards model-removed packs the same way; timing and error handling
						// match the other overloads.
						var result =  __item3.OnRaise( pack );
						sw.Stop();
						_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, result, sw.ElapsedMilliseconds);
						return result;
					}
					catch(Exception ex)
					{
						_logger.Warning("{MethodName} throws {@Exception}", method, ex);
						throw;
					}
				}
	}
