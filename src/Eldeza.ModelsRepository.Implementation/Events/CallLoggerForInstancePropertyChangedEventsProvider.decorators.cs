/*
 * Wraps an additional-events provider and logs each ProcessChange call: the description formatted
 * as text on entry, then the returned sequence and the elapsed milliseconds, or a warning before
 * the exception is rethrown. The wrapped provider and logger are required at construction.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common;
using Prisarix.Common.Logging;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.CodeConventions.Attributes.DecorationAttributes;
using ModelChangeDescription = Eldeza.ModelsRepository.Implementation.Events.ModelChangeDescription;
using IAdditionalModelEventsProvider = Eldeza.ModelsRepository.Implementation.Events.IAdditionalModelEventsProvider;

namespace Eldeza.ModelsRepository.Implementation.Events
{    
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
	[GeneratedSourceCode]
	[SkipFromTestCodeCoverageAttribute]
    internal sealed class CallLoggerForInstancePropertyChangedEventsProvider : IAdditionalModelEventsProvider
    {
		private readonly IAdditionalModelEventsProvider __item0;
		
		private readonly ILogger  _logger;
		
		internal CallLoggerForInstancePropertyChangedEventsProvider(IAdditionalModelEventsProvider __value, ILogger logger)
        {
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
        }
        #region interface Eldeza.ModelsRepository.Implementation.Events.IAdditionalModelEventsProvider
		public IEnumerable<Eldeza.ModelsRepository.Implementation.Events.ModelChangeDescription> ProcessChange(Eldeza.ModelsRepository.Implementation.Events.ModelChangeDescription description)
        {
			const string __methodName = "Eldeza.ModelsRepository.Implementation.Events.InstancePropertyChangedEventsProvider.ProcessChange";
			
			var __invocationParameters = new System.Text.StringBuilder();
			// The description is formatted with string interpolation, so its ToString output is
			// what gets logged, and a null description appears as empty text.
			__invocationParameters.Append($"Eldeza.ModelsRepository.Implementation.Events.ModelChangeDescription description = {description} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,
                __invocationParameters.ToString());
			// The stopwatch starts after the entry log, so formatting the description is not
			// counted in the elapsed time.
			var __logCallWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __result = __item0.ProcessChange(description);
                __logCallWatch.Stop();
				// The elapsed time is read after Stop and before the result is logged or returned,
				// so it covers only the ProcessChange call.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName, __result, __logCallWatch.ElapsedMilliseconds);
				return __result;
			}
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // The exception is rethrown with its stack trace, and the caller gets no result.
                throw;
            }
        }
		#endregion
    }
}
