/*
 * Wraps a to-string converter and logs every use of it. Convert and the Type getter each log that
 * they were called and forward to the wrapped converter under a stopwatch. They then log the value
 * obtained with the elapsed milliseconds and return it. Failures are logged as warnings and
 * rethrown.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForFilePathToStringConverter : IToStringConverter
{
	private readonly IToStringConverter __item0;
	private readonly ILogger _logger;

	internal CallLoggerForFilePathToStringConverter(IToStringConverter __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public string Convert(object @object)
	{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.FilePathToStringConverter.Convert";
		StringBuilder arguments = new StringBuilder();
		// The value is formatted through interpolation, so a null argument shows as empty text,
		// giving "object object =  ".
		arguments.Append($@"object object = {@object} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		string __result = __item0.Convert(@object);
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

	public System.Type Type
	{
		get
		{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.FilePathToStringConverter.get_Type";
		StringBuilder arguments = new StringBuilder();
		// A getter has no arguments, so the Arguments value logged here is always an empty string.
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		System.Type __result = __item0.Type;
		// Stopped before the result is logged so the logging is not timed; whole milliseconds are
		// reported, so a 0.4 ms call is logged as 0.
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
