/*
 * Instruments a to-string converter with logging. Each Convert call and each Type read logs its
 * input at Debug level and is forwarded to the wrapped converter while a stopwatch runs. The
 * result is logged with the elapsed milliseconds and then returned as is. An exception is logged
 * as a warning and rethrown.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForInstanceIdCollectionToStringConverter : IToStringConverter
{
	/// <summary>
	/// Every Convert and Type call is forwarded to this wrapped converter.
	/// </summary>
	private readonly IToStringConverter __item0;
	private readonly ILogger _logger;

	internal CallLoggerForInstanceIdCollectionToStringConverter(IToStringConverter __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public string Convert(object @object)
	{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.InstanceIdCollectionToStringConverter.Convert";
		StringBuilder arguments = new StringBuilder();
		// The trailing space in the appended text is kept in the logged Arguments value.
		arguments.Append($@"object object = {@object} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		string __result = __item0.Convert(@object);
		s.Stop();
		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, s.ElapsedMilliseconds);
		// Returns exactly the wrapped converter's result; the proxy never alters or replaces it.
		return __result;
		}
		catch (System.Exception ex)
		{
			// Only this warning is logged on failure; the Debug line with the result is skipped
			// because the exception leaves the try block before it.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
	}

	public System.Type Type
	{
		get
		{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.InstanceIdCollectionToStringConverter.get_Type";
		StringBuilder arguments = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		System.Type __result = __item0.Type;
		s.Stop();
		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, s.ElapsedMilliseconds);
		return __result;
		}
		catch (System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
		}
	}
}
