/*
 * Wraps another explorer provider so that each ForInstance call is logged at debug level on entry,
 * with its argument, and on return, with the result and elapsed milliseconds. A thrown exception
 * is logged as a warning and rethrown unchanged. Only logging is added: the result always comes
 * from the wrapped provider.
 */
using System;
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
	sealed internal class CallLoggerForConcurrentProductInstanceExplorerProvider: IConcurrentProductInstanceExplorerProvider
	{
		/// <summary>
		/// The wrapped provider; ForInstance hands its call to it unchanged.
		/// </summary>
		readonly IConcurrentProductInstanceExplorerProvider __item0;
		
		readonly ILogger _logger;
		
		internal CallLoggerForConcurrentProductInstanceExplorerProvider(IConcurrentProductInstanceExplorerProvider __value, ILogger logger)
				{
					// Both dependencies are checked here, so the methods never need a null test.
					ThrowIf.Argument.IsNull(__value, "__value");
					ThrowIf.Argument.IsNull(logger, "logger");
					_logger = logger;
					__item0 = __value;
				}
		
		
		public IProductInstanceExplorer ForInstance(ProductInstanceId productInstanceId)
				{
					const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer.ConcurrentProductInstanceExplorerProvider.ForInstance";
					var arguments = new StringBuilder();
					arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
					_logger.Debug("{MethodName} is called {Arguments}", 
					methodName,
					arguments.ToString());
					// The stopwatch starts after the entry log, so the reported time leaves out
					// that logging.
					var stopwatch = System.Diagnostics.Stopwatch.StartNew();
					try
					{
						var result = __item0.ForInstance(productInstanceId);
						// It is stopped before the return log, so the milliseconds cover only the
						// wrapped call.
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
						// A bare throw keeps the original stack trace; no elapsed time is logged
						// on this path.
						throw;
					}
				}
				
				
				
	}
}
