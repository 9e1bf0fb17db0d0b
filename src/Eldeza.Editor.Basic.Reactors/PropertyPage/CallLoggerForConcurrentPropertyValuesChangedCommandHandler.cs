/*
 * Wraps the handler for property value commands to log each call. The command and method name are
 * logged at debug level before the call, and the inner TryHandle is timed. After it returns, its
 * result and the elapsed milliseconds are logged. A thrown exception is logged as a warning and
 * then rethrown unchanged. The constructor casts the one wrapped object to both the untyped and
 * the typed handler interface, and calls go through the typed one.
 */
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyPage;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.PropertyPage;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPropertyValuesChangedCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, PropertyValuesChangedCommand>
{
	private readonly IConcurrentRepositoryCommandHandler __item0;
	private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, PropertyValuesChangedCommand> __item1;
	
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentPropertyValuesChangedCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;

		// Either cast fails with InvalidCastException at construction if the object does not
		// implement that interface.
		__item0 = (IConcurrentRepositoryCommandHandler) __value;

		__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, PropertyValuesChangedCommand>) __value;
	}

	public bool TryHandle( PropertyValuesChangedCommand input, [MaybeNullWhen(false)] out EmptyOutput output )
	{
		const string logMessageTemplate = "{MethodName} is called {Arguments}";

		// The name logged is the wrapped handler's TryHandle, so log lines point at the real work.
		var __methodName = "Eldeza.Editor.Basic.Reactors.PropertyPage.ConcurrentPropertyValuesChangedCommandHandler.TryHandle";

		var __stringBuilder = new StringBuilder();

		__stringBuilder.Append($"Eldeza.Editor.Basic.Events.PropertyPage.PropertyValuesChangedCommand input = {input} ");

		_logger.Debug(logMessageTemplate, __methodName, __stringBuilder.ToString());

		var __watch = Stopwatch.StartNew();

		try
		{
			// The typed interface is used so the command and output pass through without casting.
			var __returnValue = __item1.TryHandle(input, out output);

			// Stopping before logging keeps the debug call out of the measured time.
			__watch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __watch.ElapsedMilliseconds);

			return __returnValue;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);

			throw;
		}
	}
}
