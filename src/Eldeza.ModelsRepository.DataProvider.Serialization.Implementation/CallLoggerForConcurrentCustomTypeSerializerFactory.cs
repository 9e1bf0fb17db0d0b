/*
 * Wraps another serializer factory and logs each Create call around it. The argument is logged at
 * debug level before the call is passed on. On success the returned serializer and the elapsed
 * milliseconds are logged; on failure a warning carries the exception, which is then rethrown
 * unchanged. The wrapper adds no behaviour beyond this logging and timing.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;


[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCustomTypeSerializerFactory : IConcurrentCustomTypeSerializerFactory
{
	private readonly IConcurrentCustomTypeSerializerFactory __value;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentCustomTypeSerializerFactory(IConcurrentCustomTypeSerializerFactory __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		this.__value = __value;
	}

	[CodeGenerated("0.27.4.0")]
	public IConcurrentCustomTypeSerializer Create(IEnumerable<ITypeDefinition> typeDefinitions)
	{
		// The name logged is that of the wrapped factory's Create, not this proxy's, so log
		// entries read as calls to the real factory.
		const string methodName =
			"Eldeza.ModelsRepository.DataProvider.Serialization.Implementation.ConcurrentCustomTypeSerializerFactory.Create";
		var arguments = new StringBuilder();
		arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ITypeDefinition> typeDefinitions = {typeDefinitions} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopWatch = Stopwatch.StartNew();
		try
		{
			var __result = __value.Create(typeDefinitions);
			// Stopping before logging keeps the cost of logging out of the reported duration.
			stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				methodName,
				__result,
				stopWatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			// A bare throw keeps the original stack trace; no timing is logged on this path.
			throw;
		}
	}
}
