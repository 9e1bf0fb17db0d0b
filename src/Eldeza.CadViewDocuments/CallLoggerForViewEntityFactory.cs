/*
 * Wraps another view entity factory so that each of its four operations is logged at debug level
 * when it starts and when it finishes, along with the duration of the inner call in milliseconds.
 * Each method builds one argument text, logs the call, times the forwarded call with a stopwatch
 * and logs completion. Only AddObjectViews returns a value, and it is passed through unchanged.
 * The void methods log only the elapsed time. Exceptions from the wrapped factory are logged as
 * warnings and rethrown, so callers see the same failures as without the wrapper.
 */
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadViewDocuments
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger skip these members and step straight into the wrapped
	/// factory.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForViewEntityFactory :
		IViewEntityFactory
	{
		/// <summary>
		/// The guard calls run first, so no instance is built with a missing inner factory or
		/// logger; nothing else is stored.
		/// </summary>
		internal CallLoggerForViewEntityFactory(
			IViewEntityFactory __value,
			ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			this.__item0 = __value;
		}

		public ConstantList<ViewEntityInfo> AddObjectViews(CadEnvironment cadEnvironment, CadDatabaseCookie database, ReadOnlyList<IViewRepresentation> representations, ISpaceDwgViewData spaceDwgViewData, ISceneGraphicsController sceneGraphicsController, IAssociativityCadObjectService objectService)
		{
			// Fixed text that names the wrapped implementation whatever factory is actually passed
			// in; a rename needs this string changed by hand.
			const string methodName = $"Eldeza.CadViewDocuments.ViewEntityFactory.AddObjectViews";
			StringBuilder sbArgs = new StringBuilder();
			// For cadEnvironment, representations and openService, this fixed placeholder text is
			// written in place of the value, so their contents never reach the log.
			sbArgs.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			// Other arguments are formatted through their ToString; a null value shows as nothing
			// after the equals sign.
			sbArgs.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
			sbArgs.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.CadViewEntities.IViewRepresentation> representations = RefLike type without ToString() method ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData spaceDwgViewData = {spaceDwgViewData} ");
			sbArgs.Append($"Eldeza.CadViewEntities.GraphicDetailLevels.ISceneGraphicsController sceneGraphicsController = {sceneGraphicsController} ");
			sbArgs.Append($"Eldeza.CadViewEntities.AssociativityObjectTransformation.IAssociativityCadObjectService objectService = {objectService} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

			// Timing starts after the entry log, so building the argument text is not counted.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __retVal = __item0.AddObjectViews(cadEnvironment, database, representations, spaceDwgViewData, sceneGraphicsController, objectService);

				stopwatch.Stop();
				// ElapsedMilliseconds truncates, so for example 0.9 ms is logged as 0.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);

				return __retVal;
			}
			catch (Exception __ex)
			{
				// The stopwatch is left running here and no duration is logged; a failure during
				// argument formatting or the entry log happens outside the try and is not reported
				// as a warning.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
				// A bare throw rethrows the same exception with its stack trace intact.
				throw;
			}
		}

		public void RemoveObjectViews(OpenCadObjectService openService, CadDatabaseCookie database, IEnumerable<RemoveViewInfo> idsToDelete)
		{
			const string methodName = $"Eldeza.CadViewDocuments.ViewEntityFactory.RemoveObjectViews";
			StringBuilder sbArgs = new StringBuilder();
			sbArgs.Append($"Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");
			sbArgs.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
			// Interpolation calls ToString on the sequence itself and does not enumerate it, so a
			// lazy idsToDelete is not consumed before the wrapped factory reads it.
			sbArgs.Append($"System.Collections.Generic.IEnumerable<Eldeza.CadViewDocuments.RemoveViewInfo> idsToDelete = {idsToDelete} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

			var stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.RemoveObjectViews(openService, database, idsToDelete);

				stopwatch.Stop();
				// There is no return value, so this message carries only the method name and the
				// duration.
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
				throw;
			}
		}

		public void ClearUnknownObjects(OpenCadObjectService openService, CadDatabaseCookie database, IConcurrentDwgViewDocumentObjectIdMap objectIdMap, FullRefreshDrawingData? fullRefreshDrawingData)
		{
			const string methodName = $"Eldeza.CadViewDocuments.ViewEntityFactory.ClearUnknownObjects";
			StringBuilder sbArgs = new StringBuilder();
			sbArgs.Append($"Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");
			sbArgs.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
			sbArgs.Append($"Eldeza.CadViewEntities.IConcurrentDwgViewDocumentObjectIdMap objectIdMap = {objectIdMap} ");
			// fullRefreshDrawingData may be null and then adds nothing after the equals sign.
			sbArgs.Append($"Eldeza.CadViewDocuments.FullRefreshDrawingData? fullRefreshDrawingData = {fullRefreshDrawingData} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

			var stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.ClearUnknownObjects(openService, database, objectIdMap, fullRefreshDrawingData);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
				throw;
			}
		}

		public void ClearEntityRepresentations(CadDatabaseId databaseId)
		{
			const string methodName = $"Eldeza.CadViewDocuments.ViewEntityFactory.ClearEntityRepresentations";
			StringBuilder sbArgs = new StringBuilder();
			// The single argument is the database id as formatted by its ToString.
			sbArgs.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

			var stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.ClearEntityRepresentations(databaseId);

				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
				throw;
			}
		}
		/// <summary>
		/// Each method forwards to this exactly once per call with its arguments unchanged.
		/// </summary>
		private readonly IViewEntityFactory __item0;
		private readonly ILogger _logger;
	}
}
