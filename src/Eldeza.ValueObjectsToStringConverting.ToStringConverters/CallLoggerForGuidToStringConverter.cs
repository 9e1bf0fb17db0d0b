/*
 * Logs each Convert call and each read of Type on a wrapped to-string converter, together with the
 * input. Each call is forwarded and timed, then logged again with its result and elapsed
 * milliseconds before that result is returned. Exceptions are logged as warnings and rethrown.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForGuidToStringConverter : IToStringConverter
{
	/// <summary>
	/// The wrapped converter; this class adds only logging and timing and returns its values as
	/// they are.
	/// </summary>
	private readonly IToStringConverter __item0;
	private readonly ILogger _logger;

	internal CallLoggerForGuidToStringConverter(IToStringConverter __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public string Convert(object @object)
	{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.GuidToStringConverter.Convert";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($@"object object = {@object} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		// If this throws, the stopwatch is left running and the catch below logs the exception
		// without a duration.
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
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.GuidToStringConverter.get_Type";
		StringBuilder arguments = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		// Read from the wrapped converter on every access rather than cached, so each read of Type
		// writes its own pair of log lines.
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
