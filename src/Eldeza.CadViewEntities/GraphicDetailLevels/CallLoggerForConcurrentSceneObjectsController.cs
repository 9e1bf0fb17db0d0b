/*
 * Wraps an IConcurrentSceneObjectsController so each call to it is logged. Every member writes a
 * Debug entry with its arguments and times the forwarded call with a Stopwatch. It then writes a
 * second Debug entry with the elapsed milliseconds and any return value. If the call throws, it
 * writes a Warning and rethrows the exception. Results and exceptions of the wrapped object pass
 * through as they are. ObjectsChanged is relayed rather than forwarded: handlers attach to this
 * wrapper's own event, which fires whenever the wrapped controller raises its event, because the
 * constructor subscribes to it.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

/// <summary>
/// The debugger steps over the code of these members instead of into it.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSceneObjectsController: IConcurrentSceneObjectsController
{
	/// <summary>
	/// The controller that every call is forwarded to; it is set once in the constructor and is the
	/// source of the relayed ObjectsChanged events.
	/// </summary>
	readonly IConcurrentSceneObjectsController __item0;
	readonly ILogger _logger;

	/// <summary>
	/// Backing event for handlers subscribed through this wrapper; it is separate from the wrapped
	/// controller's event, so adding or removing a handler here never touches that one.
	/// </summary>
	event EventHandler Eldeza_CadViewEntities_GraphicDetailLevels_IConcurrentSceneObjectsController_ObjectsChanged;

	event EventHandler IConcurrentSceneObjectsController.ObjectsChanged
	{
		add
		{
			const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.ConcurrentSceneObjectsController.add_ObjectsChanged";
			var arguments = new StringBuilder();
			// A null handler interpolates as nothing after the equals sign, so adding null still
			// logs an entry and then leaves the event unchanged.
			arguments.Append($"System.EventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				Eldeza_CadViewEntities_GraphicDetailLevels_IConcurrentSceneObjectsController_ObjectsChanged += value;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				// The bare throw rethrows the same exception with its original stack trace, so
				// callers see what they would see without the wrapper; on this path no elapsed
				// time is logged.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		remove
		{
			const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.ConcurrentSceneObjectsController.remove_ObjectsChanged";
			var arguments = new StringBuilder();
			arguments.Append($"System.EventHandler? value = {value} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				Eldeza_CadViewEntities_GraphicDetailLevels_IConcurrentSceneObjectsController_ObjectsChanged -= value;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Relay handler that re-raises the wrapped controller's event from this wrapper's own event,
	/// with this wrapper as sender and the original EventArgs; the original sender is not passed
	/// on, and with no subscribers the null-conditional call does nothing.
	/// </summary>
	void Eldeza_CadViewEntities_GraphicDetailLevels_IConcurrentSceneObjectsController_EventHandler_ObjectsChanged(
		object sender,
		System.EventArgs e) =>
		Eldeza_CadViewEntities_GraphicDetailLevels_IConcurrentSceneObjectsController_ObjectsChanged?.Invoke(this, e);

	internal CallLoggerForConcurrentSceneObjectsController(IConcurrentSceneObjectsController __value,
	                                                       ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		__item0 = __value;
		// Subscribing after __item0 is set is what makes the wrapper's ObjectsChanged fire at all,
		// since its add and remove only change the wrapper's own event.
		__item0.ObjectsChanged += Eldeza_CadViewEntities_GraphicDetailLevels_IConcurrentSceneObjectsController_EventHandler_ObjectsChanged;
	}

	/// <summary>
	/// Id and bounding box are logged through their ToString results and forwarded unchanged.
	/// </summary>
	public void AddOrUpdateObject(InstanceId id, BoundingBox3D boundingBox)
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.ConcurrentSceneObjectsController.AddOrUpdateObject";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		arguments.Append($"Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox = {boundingBox} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item0.AddOrUpdateObject(id, boundingBox);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	public void RemoveObject(InstanceId id)
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.ConcurrentSceneObjectsController.RemoveObject";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item0.RemoveObject(id);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// The matrix arrives as an in parameter and is forwarded with in, so the wrapped controller
	/// gets it by reference. The cancellation token is forwarded too, so if the inner call throws
	/// on cancellation, that is logged as a Warning and rethrown like any other exception.
	/// </summary>
	public IFrustumCullingResult FindObjectsInView(in TransformationMatrixStruct worldToEyeTransformation,
	                                               Position2D                    lowerLeftDcCorner,
	                                               Position2D                    upperRightDcCorner,
	                                               CancellationToken             cancellationToken)
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.ConcurrentSceneObjectsController.FindObjectsInView";
		var arguments = new StringBuilder();
		arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct worldToEyeTransformation = {worldToEyeTransformation} ");
		arguments.Append($"Prisarix.Common.ValueObjects.Common.Position2D lowerLeftDcCorner = {lowerLeftDcCorner} ");
		arguments.Append($"Prisarix.Common.ValueObjects.Common.Position2D upperRightDcCorner = {upperRightDcCorner} ");
		arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			IFrustumCullingResult result = __item0.FindObjectsInView(in worldToEyeTransformation, lowerLeftDcCorner, upperRightDcCorner, cancellationToken);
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

	public long ObjectsRevision
	{
		get
		{
			const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.ConcurrentSceneObjectsController.get_ObjectsRevision";
			var arguments = new StringBuilder();
			// The StringBuilder stays empty for this getter, so the entry carries no argument
			// text.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				long result = __item0.ObjectsRevision;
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

	/// <summary>
	/// Calls made through the interface land here and go on to the public method, so both routes
	/// pass through the same logging exactly once.
	/// </summary>
	IFrustumCullingResult IConcurrentSceneObjectsController.FindObjectsInView(in TransformationMatrixStruct worldToEyeTransformation,
	                                                                          Position2D                    lowerLeftDcCorner,
	                                                                          Position2D                    upperRightDcCorner,
	                                                                          CancellationToken             cancellationToken) =>
		FindObjectsInView(in worldToEyeTransformation, lowerLeftDcCorner, upperRightDcCorner, cancellationToken);
}
