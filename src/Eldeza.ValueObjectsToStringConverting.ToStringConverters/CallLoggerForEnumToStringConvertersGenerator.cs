/*
 * Adds call logging to a to-string converter generator. Generate logs its argument, times the
 * forwarded call to the wrapped generator, logs the returned list and the duration, and passes
 * that same list back. Exceptions from the wrapped call are logged as warnings and rethrown.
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
internal sealed class CallLoggerForEnumToStringConvertersGenerator : IToStringConvertersGenerator
{
	/// <summary>
	/// The wrapped generator that does the real work; every Generate call ends up here.
	/// </summary>
	private readonly IToStringConvertersGenerator __item0;
	private readonly ILogger _logger;

	internal CallLoggerForEnumToStringConvertersGenerator(IToStringConvertersGenerator __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		_logger = logger;
		__item0 = __value;
	}

	public ConstantList<IToStringConverter> Generate(System.Collections.Generic.IReadOnlyList<ITypeDefinition> typeDefinitions)
	{
		string methodName = "Eldeza.ValueObjectsToStringConverting.ToStringConverters.EnumToStringConvertersGenerator.Generate";
		StringBuilder arguments = new StringBuilder();
		arguments.Append($@"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.ITypeDefinition> typeDefinitions = {typeDefinitions} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		// Started only after the call has been logged, so argument formatting and logging are not
		// counted in the measured time.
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
			// A bare throw keeps the original stack trace; on this path no elapsed time is logged.
			throw;
		}
	}
}
