/*
 * Logging proxy around another IConcurrentAutomaticTracePreviewSessionCreator. Create writes a
 * debug entry with its arguments and forwards the call unchanged. It then logs the result and the
 * elapsed milliseconds, or a warning when the inner call throws. The wrapped instance and the
 * logger are set by the internal constructor and never replaced.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CadCommands;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.AutomaticTraceRouting.BasicData;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTracePreviewSessionCreator : IConcurrentAutomaticTracePreviewSessionCreator
{
    private readonly IConcurrentAutomaticTracePreviewSessionCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAutomaticTracePreviewSessionCreator(IConcurrentAutomaticTracePreviewSessionCreator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        
        __item0 = __value; 
        
    }
    
    public IAutomaticTracePreviewSession Create(CadCommandEnvironmentProvider commandEnvironmentProvider, ConstantList<AutomaticTraceDrawingDataBuildResult> traceDrawingDataBuildResults, CadDatabaseCookie database, IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        // The logged name is that of ConcurrentAutomaticTracePreviewSessionCreator.Create, the
        // wrapped implementation, not this proxy.
        var callerFullName = "Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession.ConcurrentAutomaticTracePreviewSessionCreator.Create";

        // Each argument is rendered through string interpolation, that is, through its ToString,
        // prefixed with its full type name and parameter name.
        var argsBuilder = new StringBuilder();
        argsBuilder.Append($"Eldeza.CadCommands.CadCommandEnvironmentProvider commandEnvironmentProvider = {commandEnvironmentProvider} ");
		argsBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.AutomaticTraceRouting.BasicData.AutomaticTraceDrawingDataBuildResult> traceDrawingDataBuildResults = {traceDrawingDataBuildResults} ");
		argsBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
		argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry = {dwgViewDataEntry} ");
		
		_logger.Debug("{MethodName} is called {Arguments}", callerFullName, argsBuilder.ToString());
		// The stopwatch starts after the argument text is built, so the logged time covers only
		// the inner call.
		var sw = Stopwatch.StartNew();

		try
		{
			var result = __item0.Create(commandEnvironmentProvider, traceDrawingDataBuildResults, database, dwgViewDataEntry);

			sw.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callerFullName, result, sw.ElapsedMilliseconds);
            
			return result;
		}
		catch(Exception ex)
		{
			// On failure the stopwatch is left running and no time is logged; throw; rethrows the
			// same exception with its stack trace.
			_logger.Warning("{MethodName} throws {@Exception}", callerFullName, ex);
			
			throw;
		}
        
    }
}
