/*
 * Logs and times calls made to a wrapped to-string converter. Convert and the Type getter each log
 * their input at Debug level, forward to the wrapped converter while a stopwatch runs, then log
 * the result with the elapsed milliseconds. On an exception they log a warning and rethrow.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForLengthToStringConverter : IToStringConverter
{
	/// <summary>
	/// The wrapped converter to which both Convert and Type delegate.
	/// </summary>
	private readonly IToStringConverter __item0;
	private readonly ILogger _logger;

	internal CallLoggerForLengthToStringConverter(IToStringConverter __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public string Convert(object @object)
	{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.LengthToStringConverter.Convert";
		StringBuilder arguments = new StringBuilder();
		// Verbatim interpolation formats the argument through its ToString; a null value leaves
		// the text after the equals sign empty.
		arguments.Append($@"object object = {@object} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		string __result = __item0.Convert(@object);
		s.Stop();
		// Elapsed time is reported in whole milliseconds, so a 0.8 ms call is logged as 0.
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
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.LengthToStringConverter.get_Type";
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
			// The exception is logged before the bare throw, so the caller still receives it with
			// its original stack trace.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			throw;
		}
		}
	}
}
