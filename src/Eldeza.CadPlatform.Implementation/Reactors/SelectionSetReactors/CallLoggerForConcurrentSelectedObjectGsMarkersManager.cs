/*
 * Logging proxy around the store of selected objects and their graphics-system markers. It exposes
 * that store both as the writer interface (the manager) and as the reader interface (the
 * provider). The constructor casts one object to both views. Updates are forwarded through the
 * manager view and reads through the provider view, so both act on the same stored dictionary.
 * Every call is logged at debug level with its arguments, timed by a Stopwatch, and logged again
 * with the elapsed milliseconds and any return value. Exceptions are logged as warnings and
 * rethrown unchanged.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Reactors.SelectionSetReactors;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using CoreSelectionSetReactor = Eldeza.CadPlatform.Reactors.SelectionSetReactors.IConcurrentSelectedObjectGsMarkersProvider;

namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSelectedObjectGsMarkersManager
	: 
		CoreSelectionSetReactor,
		IConcurrentSelectedObjectGsMarkersManager
{
	#region Constructors

	internal CallLoggerForConcurrentSelectedObjectGsMarkersManager(
		[NotNull] object value,
		[NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		// An object missing either interface throws InvalidCastException here, before any call is
		// logged.
		__item0 = (IConcurrentSelectedObjectGsMarkersManager)value;
		__item1 = (CoreSelectionSetReactor)value;
	}

	#endregion

	#region Methods

	public void UpdateObjectsCollection(ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>> objectsWithGsMarkers)
	{
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.ConcurrentSelectedObjectGsMarkersManager.UpdateObjectsCollection";
		var stringBuilder = new StringBuilder();
		// The dictionary is formatted through its own ToString, so how much of its content appears
		// depends on ConstantDictionary.
		stringBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Prisarix.CadInterop.Objects.Primitives.ObjectId, System.Collections.Generic.IReadOnlyList<Prisarix.CadInterop.Objects.Primitives.GsMarker>> {nameof(objectsWithGsMarkers)} = {objectsWithGsMarkers} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The write goes through the manager view, the interface that declares
			// UpdateObjectsCollection.
			__item0.UpdateObjectsCollection(objectsWithGsMarkers);
			stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodBasePath, stopWatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodBasePath, exception);
			throw;
		}
	}

	public ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>> GetObjectsWithGsMarkers()
	{
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors.ConcurrentSelectedObjectGsMarkersManager.GetObjectsWithGsMarkers";
		var stringBuilder = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The read goes through the provider view. Because both fields hold the same object,
			// this returns what the last update stored.
			var __result = __item1.GetObjectsWithGsMarkers();
			stopWatch.Stop();
			// The returned dictionary is logged as a structured value and then handed back to the
			// caller unchanged.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodBasePath, __result, stopWatch.ElapsedMilliseconds);
			return __result;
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
	/// Both fields reference the single wrapped object, one per interface.
	/// </summary>
	private readonly IConcurrentSelectedObjectGsMarkersManager __item0;
	private readonly CoreSelectionSetReactor __item1;
	private readonly ILogger _logger;

	#endregion
}
