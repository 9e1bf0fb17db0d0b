/*
 * Wraps another graphic-product provider and logs each call to GetOrCreateIfcGraphicProduct around
 * the inner call. The argument is logged at Debug before delegating, the elapsed time and result
 * are logged at Debug after it returns, and any exception is logged as a Warning and rethrown. The
 * wrapper holds no state of its own beyond the inner provider and the logger.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Instant=System.DateTimeOffset;
using Prisarix.Common.Logging;
using Prisarix.Common.StringFormatUtils;
using System.Diagnostics;
using System.Text;
#nullable enable

  namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate
{

  [InterceptorProxyClass]
  [DebuggerStepThrough]
  internal
  sealed class
  CallLoggerForConcurrentIfcGraphicProductProvider
  : IConcurrentIfcGraphicProductProvider
  {
    private readonly IConcurrentIfcGraphicProductProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
	
  internal CallLoggerForConcurrentIfcGraphicProductProvider(IConcurrentIfcGraphicProductProvider __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");

        _logger = logger;
		__item0 = __value;
	}

    public Eldeza.ModelsRepository.Products.IProduct GetOrCreateIfcGraphicProduct(Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess)
    {
      string
      _MethodName = 
      "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcGraphicProductProvider.GetOrCreateIfcGraphicProduct"
      ;
      // The argument text is built before the call, so it shows the write access as it was when
      // passed in.
      var sb_args = new StringBuilder();
      sb_args.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
      _logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb_args.ToString());
      // The stopwatch starts after the call is logged, so the reported milliseconds cover only the
      // inner provider's work.
      var _stopwatch = Stopwatch.StartNew(); 
      try
      {
        var __result = 
        __item0.GetOrCreateIfcGraphicProduct
        (writeAccess);

        _stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, __result, _stopwatch.ElapsedMilliseconds);
        return __result;
      }
      catch(Exception _exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", _MethodName, _exception);
        // A bare throw rethrows the same exception with its original stack trace, so callers see
        // the inner provider's failure unchanged.
        throw;
      }
    }
	}
}
