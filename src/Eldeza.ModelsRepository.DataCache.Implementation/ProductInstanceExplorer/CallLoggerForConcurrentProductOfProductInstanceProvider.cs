/*
 * Wraps one object that serves both as a general fragment provider and as a typed provider of
 * IProductOfProductInstance, and logs each call made through either role. Every method writes a
 * debug entry with its arguments, starts a stopwatch, forwards the call, then logs the result and
 * elapsed milliseconds. On an exception it logs a warning and rethrows. AsSupported goes to the
 * general interface and the other three methods go to the typed one, though both fields hold the
 * same object. Out parameters are set by the wrapped call and are never logged, only the bool
 * result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer
{
	[InterceptorProxyClass]
	[System.Diagnostics.DebuggerStepThrough]
	sealed internal class CallLoggerForConcurrentProductOfProductInstanceProvider: IConcurrentProductInstanceFragmentProvider,IConcurrentProductInstanceFragmentProvider<IProductOfProductInstance>
	{
		/// <summary>
		/// Same instance as __item1, seen through the general interface that AsSupported uses.
		/// </summary>
		readonly IConcurrentProductInstanceFragmentProvider __item0;
		
		/// <summary>
		/// Same instance as __item0, seen through the typed interface used by TryProvide,
		/// EnsureLoaded and TryEnrich.
		/// </summary>
		readonly IConcurrentProductInstanceFragmentProvider<IProductOfProductInstance> __item1;
		
		readonly ILogger _logger;
		
		/// <summary>
		/// The value comes in as object so one instance can fill both roles; the casts below do the
		/// type check.
		/// </summary>
		internal CallLoggerForConcurrentProductOfProductInstanceProvider(object __value, ILogger logger)
				{
					ThrowIf.Argument.IsNull(__value, "__value");
					ThrowIf.Argument.IsNull(logger, "logger");
					_logger = logger;
					// An explicit cast throws InvalidCastException if the value does not implement
					// the interface, so construction fails unless both roles are present.
					__item0 = (IConcurrentProductInstanceFragmentProvider)__value;
					__item1 = (IConcurrentProductInstanceFragmentProvider<IProductOfProductInstance>)__value;
				}
		
		
		public bool AsSupported<TFragment>([MaybeNullWhen(false)] out IConcurrentProductInstanceFragmentProvider<TFragment> provider) where TFragment : class
				{
					const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer.ConcurrentProductOfProductInstanceProvider.AsSupported";
					// AsSupported has only a type argument and an out parameter, so nothing is
					// appended and the entry log shows an empty argument string.
					var arguments = new StringBuilder();
					_logger.Debug("{MethodName} is called {Arguments}", 
					methodName,
					arguments.ToString());
					var stopwatch = System.Diagnostics.Stopwatch.StartNew();
					try
					{
						// Only the bool is logged; the provider handed back through out is passed
						// to the caller unlogged.
						var result = __item0.AsSupported<TFragment>(out provider);
						stopwatch.Stop();
						_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
												methodName,
												result,
												stopwatch.ElapsedMilliseconds);
						return result;
					}
					catch (Exception ex)
					{
						_logger.Warning("{MethodName} throws {@Exception}", methodName,ex);
						throw;
					}
				}
				
				
				
		public bool TryProvide(ProductInstanceId id,
							  [MaybeNullWhen(false)] out IProductOfProductInstance fragment)
				{
					const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer.ConcurrentProductOfProductInstanceProvider.TryProvide";
					var arguments = new StringBuilder();
					// The id is written through string interpolation, so the log shows its
					// ToString text.
					arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId id = {id} ");
					_logger.Debug("{MethodName} is called {Arguments}", 
					methodName,
					arguments.ToString());
					var stopwatch = System.Diagnostics.Stopwatch.StartNew();
					try
					{
						// If the wrapped call throws, the catch logs and rethrows, and the caller
						// gets no fragment.
						var result = __item1.TryProvide(id, out fragment);
						stopwatch.Stop();
						_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
												methodName,
												result,
												stopwatch.ElapsedMilliseconds);
						return result;
					}
					catch (Exception ex)
					{
						_logger.Warning("{MethodName} throws {@Exception}", methodName,ex);
						throw;
					}
				}
				
				
				
		public void EnsureLoaded(ProductInstanceId id)
				{
					const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer.ConcurrentProductOfProductInstanceProvider.EnsureLoaded";
					var arguments = new StringBuilder();
					arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId id = {id} ");
					_logger.Debug("{MethodName} is called {Arguments}", 
					methodName,
					arguments.ToString());
					var stopwatch = System.Diagnostics.Stopwatch.StartNew();
					try
					{
						__item1.EnsureLoaded(id);
						stopwatch.Stop();
						// No return value exists, so this message carries only the method name and
						// elapsed time.
						_logger.Debug("{MethodName} returns for {ElapsedTime} ms", 
												methodName,
												
												stopwatch.ElapsedMilliseconds);
						return ;
					}
					catch (Exception ex)
					{
						_logger.Warning("{MethodName} throws {@Exception}", methodName,ex);
						throw;
					}
				}
				
				
				
		public bool TryEnrich(ProductInstanceId id,
						 IProductInstanceData productInstanceData,
						 [MaybeNullWhen(false)] out IEnrichedProductInstanceData<IProductOfProductInstance> enriched)
				{
					const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer.ConcurrentProductOfProductInstanceProvider.TryEnrich";
					var arguments = new StringBuilder();
					arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId id = {id} ");
					// The data object is also logged through its ToString; a null value shows as
					// empty text.
					arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductInstanceData productInstanceData = {productInstanceData} ");
					_logger.Debug("{MethodName} is called {Arguments}", 
					methodName,
					arguments.ToString());
					var stopwatch = System.Diagnostics.Stopwatch.StartNew();
					try
					{
						var result = __item1.TryEnrich(id,
						 productInstanceData,
						 out enriched);
						stopwatch.Stop();
						// The enriched result in the out parameter is not logged, only whether
						// enrichment succeeded.
						_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
												methodName,
												result,
												stopwatch.ElapsedMilliseconds);
						return result;
					}
					catch (Exception ex)
					{
						// The exception goes to the structured logger as an object; the rethrow
						// keeps its stack trace.
						_logger.Warning("{MethodName} throws {@Exception}", methodName,ex);
						throw;
					}
				}
				
				
				
	}
}
