/*
 * Logging proxy around another IConcurrentAutomaticTraceViewRepresentationCreator.
 * CreateAndInvalidate logs its arguments at debug level and forwards them unchanged. It then logs
 * either the returned representation with the elapsed milliseconds or, on an exception, a warning
 * before rethrowing.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.AutomaticTraceRouting.BasicData;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTraceViewRepresentationCreator : IConcurrentAutomaticTraceViewRepresentationCreator
{
    private readonly IConcurrentAutomaticTraceViewRepresentationCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAutomaticTraceViewRepresentationCreator(IConcurrentAutomaticTraceViewRepresentationCreator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        
        __item0 = __value; 
        
    }
    
    public IAutomaticTraceViewRepresentation CreateAndInvalidate(CadEnvironment cadEnvironment, AutomaticTraceDrawingData traceDrawingData, IEntityDatabaseProvider entityDatabaseProvider, IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        // Names the wrapped ConcurrentAutomaticTraceViewRepresentationCreator method rather than
        // this proxy, so log entries read as if they came from the inner creator.
        var callerFullName = "Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession.ConcurrentAutomaticTraceViewRepresentationCreator.CreateAndInvalidate";

        var argsBuilder = new StringBuilder();
        // CadEnvironment is a ref-like type, so it is not interpolated and this line logs fixed
        // text instead of its value; the other arguments go through ToString.
        argsBuilder.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
		argsBuilder.Append($"Eldeza.AutomaticTraceRouting.BasicData.AutomaticTraceDrawingData traceDrawingData = {traceDrawingData} ");
		argsBuilder.Append($"Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider entityDatabaseProvider = {entityDatabaseProvider} ");
		argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry = {dwgViewDataEntry} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", callerFullName, argsBuilder.ToString());
		var sw = Stopwatch.StartNew();

		try
		{
			// The environment is passed straight through; only the timing and the logging wrap the
			// call.
			var result = __item0.CreateAndInvalidate(cadEnvironment, traceDrawingData, entityDatabaseProvider, dwgViewDataEntry);

			sw.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callerFullName, result, sw.ElapsedMilliseconds);
            
			return result;
		}
		catch(Exception ex)
		{
			// The exception is logged as a warning rather than at debug level, and throw; rethrows
			// it unchanged so callers see the original failure.
			_logger.Warning("{MethodName} throws {@Exception}", callerFullName, ex);
			
			throw;
		}
        
    }
}
