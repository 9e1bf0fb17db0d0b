/*
 * Decorates an IFamilyPropertiesResetStrategyExecutor<IGraphicSymbol> with call logging.
 * ResetProperties and the ResetStrategyType getter each log a Debug entry on entry and time the
 * forwarded call with a Stopwatch. On success they log the elapsed milliseconds, and the getter
 * also logs the returned Type. On failure they log a Warning and rethrow. The wrapped executor
 * does all the work, and this class keeps no state beyond its two readonly fields.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InterceptorProxyClass, DebuggerStepThrough]
internal sealed class CallLoggerForGraphicSymbolFullResetStrategyExecutor : IFamilyPropertiesResetStrategyExecutor<IGraphicSymbol>
{
	private readonly IFamilyPropertiesResetStrategyExecutor<IGraphicSymbol> __item0;
	private readonly ILogger _logger;

	internal CallLoggerForGraphicSymbolFullResetStrategyExecutor(IFamilyPropertiesResetStrategyExecutor<IGraphicSymbol> __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = __value;
	}

	public void ResetProperties(PredefinedFamily<IGraphicSymbol> family)
	{
		// The logged name is fixed text naming GraphicSymbolFullResetStrategyExecutor, whatever
		// instance __item0 holds. Renaming that class means editing this constant as well.
		const string methodName = "Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset.GraphicSymbolFullResetStrategyExecutor.ResetProperties";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.PredefinedFamily<Eldeza.ModelsRepository.BasicData.IGraphicSymbol> family = {family} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item0.ResetProperties(family);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			// A bare throw rethrows the same exception with its stack trace intact, after the
			// warning has been written.
			throw;
		}
	}

	public Type ResetStrategyType
	{
		get
		{
			const string methodName = "Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset.GraphicSymbolFullResetStrategyExecutor.get_ResetStrategyType";
			var stringBuilder = new StringBuilder();
			// Nothing is appended for a getter, so the Arguments slot carries no parameter text.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __returnValue = __item0.ResetStrategyType;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
				return __returnValue;
			}
			catch (Exception e)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
				throw;
			}
		}
	}
}
