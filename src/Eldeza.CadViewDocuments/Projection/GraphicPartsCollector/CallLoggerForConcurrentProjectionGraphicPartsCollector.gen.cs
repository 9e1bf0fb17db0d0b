/*
 * Wraps another projection graphic parts collector and logs each call to it. Before forwarding, it
 * writes a debug entry with the method name and the arguments rendered as text. It then times the
 * inner call with a stopwatch and, on success, logs the result and the elapsed milliseconds. On an
 * exception it logs a warning and rethrows. It keeps no state other than the wrapped instance and
 * the logger.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Eldeza.Interceptors;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection.GraphicPartsCollector
{
#pragma warning disable 1591



	[DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProjectionGraphicPartsCollector : IConcurrentProjectionGraphicPartsCollector
    {
		/// <summary>
		/// The wrapped collector that does the actual work; each call is forwarded to it with the
		/// same arguments.
		/// </summary>
		private readonly IConcurrentProjectionGraphicPartsCollector __item0;
        private readonly ILogger _logger;
		
		internal CallLoggerForConcurrentProjectionGraphicPartsCollector(IConcurrentProjectionGraphicPartsCollector __value, ILogger logger)
        {
            // Both dependencies are checked here, so a missing one fails at construction rather
            // than on the first logged call.
            Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);

			_logger = logger;
            
			__item0 = __value;
		}


		public Eldeza.CadViewDocuments.Projection.ProjectionGraphicParts CollectForViewRepresentations( IEnumerable<Eldeza.CadViewDocuments.Projection.ViewRepresentationWithDrawSettings > representationsWithSettings,CancellationToken cancellationToken )
        {
            // The logged name is the wrapped implementation's full method name, not this
            // wrapper's.
            const string __methodName = "Eldeza.CadViewDocuments.Projection.GraphicPartsCollector.ConcurrentProjectionGraphicPartsCollector.CollectForViewRepresentations";
			var __builder = new StringBuilder();
			// Interpolation only calls ToString on the sequence, so it is not enumerated here and
			// the inner call still gets it untouched.
			__builder.Append($"System.Collections.Generic.IEnumerable<Eldeza.CadViewDocuments.Projection.ViewRepresentationWithDrawSettings> representationsWithSettings = {representationsWithSettings} ");
			__builder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName , __builder.ToString());

            // Timing starts after the entry log is written, so the cost of formatting the
            // arguments is not counted.
            var __stopwatch = Stopwatch.StartNew();

            try
            {
			    var __result = __item0.CollectForViewRepresentations(representationsWithSettings,cancellationToken);

                __stopwatch.Stop();

                // Only the success path records elapsed time; the catch branch logs no duration.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName , __result, __stopwatch.ElapsedMilliseconds); 

                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName , exception);

                // A bare throw keeps the original stack trace, so callers see the same exception
                // they would get without the wrapper.
                throw;
            }
        }

		



#pragma warning restore 1591
    }
}
