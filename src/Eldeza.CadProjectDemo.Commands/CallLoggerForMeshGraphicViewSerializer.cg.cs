/*
 * Wraps another mesh graphic view serializer and logs each Deserialize call around the forwarded
 * call: the argument at debug level before it, the result and elapsed milliseconds at debug level
 * after it, and any exception at warning level before it is rethrown.
 */
using Eldeza.Interceptors;
using Eldeza.Mesh;
using Prisarix.Common.Logging;
using System.IO;
using System.Text;

namespace Eldeza.CadProjectDemo.Commands
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	public sealed class CallLoggerForMeshGraphicViewSerializer : IMeshGraphicViewSerializer
	{
		/// <summary>
		/// The wrapped serializer that does the actual work; the call is forwarded to it unchanged.
		/// </summary>
		private readonly IMeshGraphicViewSerializer __item0;
		private readonly ILogger _logger;

		internal CallLoggerForMeshGraphicViewSerializer(IMeshGraphicViewSerializer __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			__item0 = __value;
		}

		public TransformedGraphicView Deserialize(Stream graphic)
		{
			var callingMethodName = "Eldeza.CadProjectDemo.Commands.MeshGraphicViewSerializer.Deserialize";
			var argumentsBuilder = new StringBuilder();
			argumentsBuilder.Append($"{typeof(Stream).FullName} {nameof(graphic)} = {graphic} ");
			_logger.Debug("{MethodName} is called {Arguments}", callingMethodName, argumentsBuilder.ToString());

			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __returnValue = __item0.Deserialize(graphic);

				// Stopped before logging, so the reported time covers only the wrapped call.
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callingMethodName, __returnValue, stopwatch.ElapsedMilliseconds);
				return __returnValue;
			}
			catch (System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", callingMethodName, exception);
				// A bare rethrow keeps the original stack trace, so callers see the same exception
				// as without the wrapper.
				throw;
			}
		}
	}
}
