/*
 * Wraps one object that implements both IResettableSceneGraphicsController and
 * ISceneGraphicsController so each call to it is logged. Reset goes through the first interface
 * field and every other member through the second, yet both hold the same object passed to the
 * constructor. Each member logs a Debug entry with its arguments, times the forwarded call, and
 * logs a second Debug entry with the elapsed milliseconds and any return value. On an exception it
 * logs a Warning and rethrows. Returned controllers and collectors are handed back unwrapped, so
 * calls made on them are not logged here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForSceneGraphicsController: IResettableSceneGraphicsController, ISceneGraphicsController
{
	/// <summary>
	/// The same object as __item1, seen as IResettableSceneGraphicsController; only Reset uses it.
	/// </summary>
	readonly IResettableSceneGraphicsController __item0;
	readonly ISceneGraphicsController __item1;
	readonly ILogger _logger;

	/// <summary>
	/// The value is typed object so one argument can fill both interface fields. A value lacking
	/// either interface passes the null checks and then makes a cast below throw
	/// InvalidCastException.
	/// </summary>
	internal CallLoggerForSceneGraphicsController(object __value,
	                                              ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		__item0 = (IResettableSceneGraphicsController)__value;
		__item1 = (ISceneGraphicsController)__value;
	}

	/// <summary>
	/// Reset takes no arguments, so its entry carries no argument text; the call goes through
	/// __item0.
	/// </summary>
	public void Reset()
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.Reset";
		var arguments = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item0.Reset();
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
	/// The nuint viewport id is logged under the type name System.UIntPtr. The returned details
	/// controller is logged and returned as it is.
	/// </summary>
	public IConcurrentGraphicDetailsController ProvideDetailsController(nuint viewportId)
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.ProvideDetailsController";
		var arguments = new StringBuilder();
		arguments.Append($"System.UIntPtr viewportId = {viewportId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			IConcurrentGraphicDetailsController result = __item1.ProvideDetailsController(viewportId);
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

	/// <summary>
	/// Forwards the instance id and returns the wrapped object's state controller unchanged; calls
	/// on that controller bypass this logging.
	/// </summary>
	public IConcurrentObjectGraphicStateController ProvideObjectGraphicStateController(InstanceId id)
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.ProvideObjectGraphicStateController";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			IConcurrentObjectGraphicStateController result = __item1.ProvideObjectGraphicStateController(id);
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

	/// <summary>
	/// The set is logged through its ToString result, which for common set types is the type name
	/// rather than the elements. The set itself is forwarded unchanged.
	/// </summary>
	public void ResetTrackedViews(IReadOnlySet<nuint> actualViewIds)
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.ResetTrackedViews";
		var arguments = new StringBuilder();
		arguments.Append($"System.Collections.Generic.IReadOnlySet<System.UIntPtr> actualViewIds = {actualViewIds} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item1.ResetTrackedViews(actualViewIds);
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
	/// The key is logged through its ToString result, and the details controller for that key comes
	/// straight from the wrapped object.
	/// </summary>
	public IConcurrentGraphicDetailsController ProvideClipReferenceDetailsController(ClipReferenceViewportKey key)
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.ProvideClipReferenceDetailsController";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.CadViewEntities.GraphicDetailLevels.ClipReferenceViewportKey key = {key} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			IConcurrentGraphicDetailsController result = __item1.ProvideClipReferenceDetailsController(key);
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

	/// <summary>
	/// A failed removal is logged as a Warning and rethrown, so the caller still decides how to
	/// handle it.
	/// </summary>
	public void RemoveClipReferenceDetailsController(ClipReferenceViewportKey key)
	{
		const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.RemoveClipReferenceDetailsController";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.CadViewEntities.GraphicDetailLevels.ClipReferenceViewportKey key = {key} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item1.RemoveClipReferenceDetailsController(key);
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
	/// Property reads are logged like method calls, under a get_ prefixed name, so each read of
	/// this property writes two Debug entries on success.
	/// </summary>
	public IConcurrentSceneObjectsController SceneObjectsController
	{
		get
		{
			const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.get_SceneObjectsController";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				IConcurrentSceneObjectsController result = __item1.SceneObjectsController;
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
	/// Returns the wrapped object's collector for CAD viewports keyed by nuint; reads made through
	/// it are not logged here.
	/// </summary>
	public IConcurrentReadOnlyViewportsInformationCollector<nuint> CadViewportsInformationCollector
	{
		get
		{
			const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.get_CadViewportsInformationCollector";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				IConcurrentReadOnlyViewportsInformationCollector<nuint> result = __item1.CadViewportsInformationCollector;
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
	/// Works like the CAD viewport collector above, but the collector is keyed by
	/// ClipReferenceViewportKey.
	/// </summary>
	public IConcurrentReadOnlyViewportsInformationCollector<ClipReferenceViewportKey> ClipReferenceViewportsInformationCollector
	{
		get
		{
			const string methodName = "Eldeza.CadViewEntities.GraphicDetailLevels.SceneGraphicsController.get_ClipReferenceViewportsInformationCollector";
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				IConcurrentReadOnlyViewportsInformationCollector<ClipReferenceViewportKey> result = __item1.ClipReferenceViewportsInformationCollector;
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
}
