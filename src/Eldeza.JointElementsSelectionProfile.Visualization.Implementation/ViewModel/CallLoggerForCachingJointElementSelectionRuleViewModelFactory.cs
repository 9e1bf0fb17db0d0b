/*
 * Forwards GetOrCreate to another ICachingJointElementSelectionRuleViewModelFactory and wraps the
 * call in logging. A debug entry records the argument before the call, another records the result
 * and elapsed milliseconds after it, and a warning records any exception, which is then rethrown
 * unchanged.
 */
using NaturalSort.Extension;

using System;
using System.Diagnostics;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

/// <summary>
/// Интерфейс фабрики формы выбора правил для выбора типоразмеров продукции
/// </summary>
[InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForCachingJointElementSelectionRuleViewModelFactory : ICachingJointElementSelectionRuleViewModelFactory
{
	/// <summary>
	/// Joined with a member name to give the logged method name, for example this prefix followed
	/// by GetOrCreate.
	/// </summary>
	private const string MethodNamePrefix = "Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel.CachingJointElementSelectionRuleViewModelFactory.";

	private readonly ICachingJointElementSelectionRuleViewModelFactory _factory;
	private readonly ILogger _logger;

	internal CallLoggerForCachingJointElementSelectionRuleViewModelFactory(ICachingJointElementSelectionRuleViewModelFactory __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		_factory = __value;
	}

	public IJointElementSelectionRuleViewModel GetOrCreate(JointElementSelectionRuleItem ruleItem)
	{
		// The argument text is built by interpolating ruleItem, so the log shows its ToString
		// output, and an empty slot when it is null.
		return CallLogged(
			MethodNamePrefix + "GetOrCreate",
			$"Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems.JointElementSelectionRuleItem ruleItem = {ruleItem} ",
			() => _factory.GetOrCreate(ruleItem));
	}

	/// <summary>
	/// The stopwatch starts after the first log entry, so the timing covers only the wrapped call.
	/// On failure no time is logged, and the bare throw keeps the original stack trace.
	/// </summary>
	private T CallLogged<T>(string methodName, string arguments, Func<T> call)
	{
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
		var stopwatch = Stopwatch.StartNew();
		try
		{
			var result = call();
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}
}
