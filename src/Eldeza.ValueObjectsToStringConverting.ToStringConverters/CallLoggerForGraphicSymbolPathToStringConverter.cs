/*
 * Adds call logging around another to-string converter. Both Convert and Type log the call, time
 * the forwarded call with a stopwatch and log the outcome with its duration. They hand the wrapped
 * converter's value back unchanged. Exceptions are logged at warning level and rethrown to the
 * caller.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

/// <summary>
/// Debugger stepping passes over this class's code instead of stopping in it.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForGraphicSymbolPathToStringConverter : IToStringConverter
{
	private readonly IToStringConverter __item0;
	private readonly ILogger _logger;

	/// <summary>
	/// Both arguments go through the null guards before either field is assigned.
	/// </summary>
	internal CallLoggerForGraphicSymbolPathToStringConverter(IToStringConverter __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public string Convert(object @object)
	{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.GraphicSymbolPathToStringConverter.Convert";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		// The parameter is written @object because object is a keyword; the logged text drops the
		// @ and reads "object object = ...".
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
		// get_Type is the runtime name of the Type property's getter, so the getter is logged
		// under the same kind of name as a method.
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.GraphicSymbolPathToStringConverter.get_Type";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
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
