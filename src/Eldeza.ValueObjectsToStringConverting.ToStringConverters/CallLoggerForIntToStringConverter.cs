/*
 * Wraps a to-string converter so its use can be traced in the log. Each call to Convert or Type is
 * logged with its input, then passed to the wrapped converter under a stopwatch. The result is
 * logged with its duration and returned. A thrown exception is logged as a warning and rethrown.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForIntToStringConverter : IToStringConverter
{
	/// <summary>
	/// The wrapped converter; it is set once in the constructor and never replaced.
	/// </summary>
	private readonly IToStringConverter __item0;
	private readonly ILogger _logger;

	internal CallLoggerForIntToStringConverter(IToStringConverter __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public string Convert(object @object)
	{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.IntToStringConverter.Convert";
		StringBuilder arguments = new StringBuilder();
		// The argument is turned into text by its own ToString before the call, so this runs even
		// when Debug output is not written.
		arguments.Append($@"object object = {@object} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		string __result = __item0.Convert(@object);
		// Stopped right after the wrapped call, so the measured time covers only the forwarded
		// call.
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
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.IntToStringConverter.get_Type";
		StringBuilder arguments = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		// The Type reported is whatever the wrapped converter reports; this class adds none of its
		// own.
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
