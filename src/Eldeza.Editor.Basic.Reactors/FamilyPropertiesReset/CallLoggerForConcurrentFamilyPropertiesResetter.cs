/*
 * Wraps an IConcurrentFamilyPropertiesResetter<TFamily> so that each ResetProperties call is
 * logged at Debug with its family argument, timed, and passed unchanged to the wrapped instance. A
 * failure is logged as a Warning and rethrown, so callers see the same outcome as from the inner
 * resetter.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InterceptorProxyClass, DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentFamilyPropertiesResetter<TFamily> : IConcurrentFamilyPropertiesResetter<TFamily>
	where TFamily : class, IPredefinedFamilyFacade
{
	private readonly IConcurrentFamilyPropertiesResetter<TFamily> __item0;
	private readonly ILogger _logger;

	/// <summary>
	/// The wrapped resetter and the logger are both required, and each is checked with
	/// Guard.ThrowIf.Argument.IsNull before it is stored.
	/// </summary>
	internal CallLoggerForConcurrentFamilyPropertiesResetter(IConcurrentFamilyPropertiesResetter<TFamily> __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = __value;
	}

	public void ResetProperties<TResetStrategy>(PredefinedFamily<TFamily> family)
		where TResetStrategy : IFamilyPropertiesResetStrategy<TFamily>
	{
		const string methodName = "Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset.ConcurrentFamilyPropertiesResetter<TFamily>.ResetProperties";
		var stringBuilder = new StringBuilder();
		// The type text is literal, so the log reads TFamily rather than the concrete family type.
		// Only the family's string form is inserted, and TResetStrategy is not logged.
		stringBuilder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.PredefinedFamily<TFamily> family = {family} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item0.ResetProperties<TResetStrategy>(family);
			stopwatch.Stop();
			// ElapsedMilliseconds counts whole milliseconds, so a call that takes 0.4 ms is logged
			// as 0.
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}
}
