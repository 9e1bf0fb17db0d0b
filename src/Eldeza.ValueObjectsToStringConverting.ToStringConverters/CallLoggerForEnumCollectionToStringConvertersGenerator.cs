/*
 * Wraps another to-string converter generator so that each Generate call is logged and timed. The
 * argument is logged at Debug level, and the call is forwarded to the wrapped generator under a
 * stopwatch. The result and its elapsed milliseconds are then logged, and the result is returned
 * unchanged. A failing call is logged as a warning and its exception is rethrown.
 */
#pragma warning disable 1591
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForEnumCollectionToStringConvertersGenerator : IToStringConvertersGenerator
{
	private readonly IToStringConvertersGenerator __item0;
	private readonly ILogger _logger;

	internal CallLoggerForEnumCollectionToStringConvertersGenerator(IToStringConvertersGenerator __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public ConstantList<IToStringConverter> Generate(System.Collections.Generic.IReadOnlyList<ITypeDefinition> typeDefinitions)
	{
		// Fixed text naming the wrapped generator's class rather than this proxy, so log lines
		// read as coming from that class; it does not change if that class is renamed.
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.EnumCollectionToStringConvertersGenerator.Generate";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($@"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.ITypeDefinition> typeDefinitions = {typeDefinitions} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		Stopwatch s = Stopwatch.StartNew();
		try
		{
		ConstantList<IToStringConverter> __result = __item0.Generate(typeDefinitions);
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
