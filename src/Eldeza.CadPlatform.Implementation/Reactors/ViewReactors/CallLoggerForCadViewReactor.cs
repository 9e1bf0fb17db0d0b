/*
 * Logging proxy around one object that acts as both the platform CAD view reactor and the interop
 * view reactor. The constructor casts that object to each interface. Both notifications are
 * forwarded through the interop interface. Each call logs its arguments at debug level, times the
 * forwarded call with a Stopwatch, and then logs the elapsed milliseconds. If the call throws, it
 * logs a warning with the exception and rethrows it unchanged.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Reactors.ViewReactors;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using IViewReactor=Prisarix.CadInterop.Reactors.ViewReactor.IViewReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.ViewReactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCadViewReactor
	: ICadViewReactor,
		IViewReactor
{
	#region Constructors

	internal CallLoggerForCadViewReactor(
		[NotNull] object value,
		[NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		// An object missing either interface throws InvalidCastException here, before any
		// notification arrives.
		__item0 = (ICadViewReactor)value;
		__item1 = (IViewReactor)value;
	}

	#endregion

	#region Methods

	public void ViewUpdated(CadDocumentCookie documentCookie, ViewProps viewProps)
	{
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.ViewReactors.CadViewReactor.ViewUpdated";
		var stringBuilder = new StringBuilder();
		// The cookie and the view properties are formatted through their own ToString, so the log
		// shows whatever those types print.
		stringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie {nameof(documentCookie)} = {documentCookie} ");
		stringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.ViewProps {nameof(viewProps)} = {viewProps} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The call goes through the interop view, whose ViewUpdated signature this method
			// matches.
			__item1.ViewUpdated(documentCookie, viewProps);
			stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodBasePath, stopWatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodBasePath, exception);
			throw;
		}
	}

	public void ViewsSetChanged(CadDocumentCookie documentCookie, IReadOnlySet<UIntPtr> actualViewIds)
	{
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.ViewReactors.CadViewReactor.ViewsSetChanged";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie {nameof(documentCookie)} = {documentCookie} ");
		// The set is formatted through its own ToString, so whether the view ids themselves appear
		// depends on the set's type.
		stringBuilder.Append($"System.Collections.Generic.IReadOnlySet<System.UIntPtr> {nameof(actualViewIds)} = {actualViewIds} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The same forwarding path as ViewUpdated, through the interop interface.
			__item1.ViewsSetChanged(documentCookie, actualViewIds);
			stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodBasePath, stopWatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodBasePath, exception);
			throw;
		}
	}

	#endregion

	#region Fields

	/// <summary>
	/// __item0 and __item1 reference one object, viewed through the two interfaces.
	/// </summary>
	private readonly ICadViewReactor __item0;
	private readonly IViewReactor __item1;
	private readonly ILogger _logger;

	#endregion
}
