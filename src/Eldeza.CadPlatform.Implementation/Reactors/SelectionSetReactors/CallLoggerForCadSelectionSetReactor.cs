/*
 * Logging proxy around one object that serves both as the platform CAD selection-set reactor and
 * as the interop selection-set reactor. The constructor casts that single object to both
 * interfaces, so an object lacking either one fails at construction with InvalidCastException.
 * SelectionChanged logs its arguments, times the forwarded call through the interop interface,
 * then logs the elapsed time, or logs a warning and rethrows.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Reactors.SelectionSetReactors;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using ISelectionSetReactor=Prisarix.CadInterop.Reactors.SelectionSetReactor.ISelectionSetReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCadSelectionSetReactor
	: ICadSelectionSetReactor,
		ISelectionSetReactor
{
	#region Constructors

	internal CallLoggerForCadSelectionSetReactor(
		[NotNull] object value,
		[NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		// Both casts are explicit, so a wrong object type fails here rather than on the first
		// notification.
		__item0 = (ICadSelectionSetReactor)value;
		__item1 = (ISelectionSetReactor)value;
	}

	#endregion

	#region Methods

	public void SelectionChanged(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.SelectionSet selectionSet,
		Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId)
	{
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.CadSelectionSetReactor.SelectionChanged";
		var stringBuilder = new StringBuilder();
		// The environment's value is not formatted; fixed text is logged in its place.
		stringBuilder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
		// The selection set and the database id are formatted through their ToString, so the log
		// shows whatever those types print.
		stringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.SelectionSet {nameof(selectionSet)} = {selectionSet} ");
		stringBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId {nameof(databaseId)} = {databaseId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The call goes through the interop view, the interface whose SelectionChanged matches
			// this signature.
			__item1.SelectionChanged(cadEnvironment, selectionSet, databaseId);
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
	/// __item0 and __item1 are the same object viewed through the two interfaces it must implement.
	/// </summary>
	private readonly ICadSelectionSetReactor __item0;
	private readonly ISelectionSetReactor __item1;
	private readonly ILogger _logger;

	#endregion
}
