/*
 * Adds debug logging around a wrapped view representation creator. Each call to its creation
 * method or its two type getters is logged when it starts and when it returns, with the inner
 * call's time. Every member takes the same route: it formats the arguments, logs the call, starts
 * a stopwatch, delegates, then logs the result and elapsed milliseconds. If the wrapped creator
 * throws, the exception is logged as a warning and rethrown. Callers therefore observe the same
 * outcomes as from the wrapped creator itself.
 */
using Eldeza.CadViewEntities;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadViewDocuments
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step past these members into the wrapped creator.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForVolumeLevelViewRepresentationCreator :
		IViewRepresentationCreator
	{
		/// <summary>
		/// Both references pass through the guard calls before assignment; these are the only
		/// fields.
		/// </summary>
		internal CallLoggerForVolumeLevelViewRepresentationCreator(
			IViewRepresentationCreator __value,
			ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			this.__item0 = __value;
		}

		public IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableObjectData> objectData, IDataCacheEntry<IDwgViewData> viewData, IDataCacheEntry<IProductInstanceData>? parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext)
		{
			// Literal name, not taken from the wrapped object, so the log shows it for any creator
			// passed in.
			const string methodName = $"Eldeza.CadViewDocuments.VolumeLevelViewRepresentationCreator.CreateViewRepresentation";
			StringBuilder sbArgs = new StringBuilder();
			// Arguments are formatted with ToString; when parentProductInstanceData is null, its
			// slot after the equals sign is empty.
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
			sbArgs.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
			sbArgs.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

			// Started after the entry log, so the timing covers only the wrapped call.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __retVal = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);

				stopwatch.Stop();
				// Logged in whole milliseconds: a 3.6 ms call shows as 3.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);

				return __retVal;
			}
			catch (Exception __ex)
			{
				// A failing call logs no time, and the stopwatch keeps running; anything thrown
				// before the try, such as during formatting, is not logged as a warning.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
				// A bare throw preserves the original stack trace.
				throw;
			}
		}

		public Type DocumentType
		{
			get
			{
				const string methodName = $"Eldeza.CadViewDocuments.VolumeLevelViewRepresentationCreator.get_{nameof(DocumentType)}";
				StringBuilder sbArgs = new StringBuilder();

				_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

				var stopwatch = Stopwatch.StartNew();
				try
				{
					var __retVal = __item0.DocumentType;

					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);

					return __retVal;
				}
				catch (Exception __ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
					throw;
				}
			}
		}

		public Type DataType
		{
			get
			{
				const string methodName = $"Eldeza.CadViewDocuments.VolumeLevelViewRepresentationCreator.get_{nameof(DataType)}";
				StringBuilder sbArgs = new StringBuilder();

				// This getter has no arguments, so the logged Arguments value is empty.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

				var stopwatch = Stopwatch.StartNew();
				try
				{
					var __retVal = __item0.DataType;

					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);

					return __retVal;
				}
				catch (Exception __ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
					throw;
				}
			}
		}
		/// <summary>
		/// Every member forwards here once per call and hands back the result unchanged.
		/// </summary>
		private readonly IViewRepresentationCreator __item0;
		private readonly ILogger _logger;
	}
}
