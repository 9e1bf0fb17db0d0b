/*
 * Logging wrapper for a to-string converter. Convert and the Type getter log the call, measure the
 * forwarded call to the wrapped converter with a stopwatch, log the result and elapsed
 * milliseconds, and return that result. Exceptions thrown by the wrapped converter are logged at
 * warning level and rethrown.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForInstanceIdToStringConverter : IToStringConverter
{
	private readonly IToStringConverter __item0;
	private readonly ILogger _logger;

	/// <summary>
	/// Internal, so instances are created from within this assembly only; both arguments pass the
	/// null guards before assignment.
	/// </summary>
	internal CallLoggerForInstanceIdToStringConverter(IToStringConverter __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public string Convert(object @object)
	{
		// Names the wrapped class, not this one; the text is fixed and must be kept in step with
		// that class by hand.
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.InstanceIdToStringConverter.Convert";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($@"object object = {@object} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		string __result = __item0.Convert(@object);
		s.Stop();
		// ElapsedMilliseconds is a whole count, so a call taking 1.9 ms is logged as 1.
		_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, s.ElapsedMilliseconds);
		return __result;
		}
		catch (System.Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
			// Rethrowing with a bare throw leaves the exception and its stack trace as the wrapped
			// converter raised them.
			throw;
		}
	}

	public System.Type Type
	{
		get
		{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.InstanceIdToStringConverter.get_Type";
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
