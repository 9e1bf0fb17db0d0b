/*
 * Logs each call made to a wrapped view representation creator at debug level when it starts and
 * when it returns, including how long the inner call took. This covers the creation method and
 * both type getters. The same sequence runs in each member: the argument text is built and logged,
 * a stopwatch is started, and the call is forwarded. Then the result and milliseconds are logged.
 * When the wrapped creator throws, a warning is logged and the exception is rethrown, so results
 * and errors reach the caller unchanged.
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
	/// DebuggerStepThrough makes step-into skip this logging code and go into the wrapped creator.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForVolumeGripViewRepresentationCreator :
		IViewRepresentationCreator
	{
		/// <summary>
		/// Guard calls check both references before they are stored; no other state is kept.
		/// </summary>
		internal CallLoggerForVolumeGripViewRepresentationCreator(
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
			// Hard-coded text; the log shows this name regardless of which creator instance is
			// wrapped.
			const string methodName = $"Eldeza.CadViewDocuments.VolumeGripViewRepresentationCreator.CreateViewRepresentation";
			StringBuilder sbArgs = new StringBuilder();
			// Each argument contributes its ToString text, and a null nullable argument
			// contributes an empty value.
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
			sbArgs.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
			sbArgs.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

			// The stopwatch starts after the entry log, so only the delegated call is measured.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __retVal = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);

				stopwatch.Stop();
				// ElapsedMilliseconds drops the fraction, so a 1.5 ms call logs as 1.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);

				return __retVal;
			}
			catch (Exception __ex)
			{
				// The failure path logs no duration; exceptions thrown while the argument text is
				// built or the entry log is written happen before the try and skip this warning.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
				// A bare throw keeps the original exception and its stack trace.
				throw;
			}
		}

		public Type DocumentType
		{
			get
			{
				const string methodName = $"Eldeza.CadViewDocuments.VolumeGripViewRepresentationCreator.get_{nameof(DocumentType)}";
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
				const string methodName = $"Eldeza.CadViewDocuments.VolumeGripViewRepresentationCreator.get_{nameof(DataType)}";
				StringBuilder sbArgs = new StringBuilder();

				// With no arguments to format, the Arguments value is an empty string.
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
		/// Target of every forwarded call; results come back unchanged.
		/// </summary>
		private readonly IViewRepresentationCreator __item0;
		private readonly ILogger _logger;
	}
}
