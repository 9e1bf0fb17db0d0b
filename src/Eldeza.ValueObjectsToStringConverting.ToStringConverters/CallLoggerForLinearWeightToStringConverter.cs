/*
 * Wraps a to-string converter with call logging. Convert and the Type getter each log the call,
 * measure the forwarded call to the wrapped converter with a stopwatch, log the result and its
 * duration in milliseconds, and return the wrapped converter's value. Exceptions are logged as
 * warnings and then rethrown.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForLinearWeightToStringConverter : IToStringConverter
{
	/// <summary>
	/// The wrapped converter; set once in the constructor and used for every call.
	/// </summary>
	private readonly IToStringConverter __item0;
	private readonly ILogger _logger;

	internal CallLoggerForLinearWeightToStringConverter(IToStringConverter __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public string Convert(object @object)
	{
		// Fixed text naming the wrapped class, so the log shows that class's method name rather
		// than this proxy's.
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.LinearWeightToStringConverter.Convert";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($@"object object = {@object} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		string __result = __item0.Convert(@object);
		s.Stop();
		// Logged only when the wrapped call returns normally; a throwing call skips this line and
		// goes to the warning.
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
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.LinearWeightToStringConverter.get_Type";
		StringBuilder arguments = new StringBuilder();
		// Getters take no arguments, so an empty Arguments value is logged here.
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
