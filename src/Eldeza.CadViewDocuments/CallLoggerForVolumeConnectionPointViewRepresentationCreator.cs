/*
 * Decorates another view representation creator by logging each call to its creation method and to
 * its two type getters at debug level, before and after the call, with the inner call's duration.
 * Every member builds an argument text and logs the call. It then starts a stopwatch, forwards to
 * the wrapped creator, and logs the returned value and the elapsed milliseconds. Exceptions are
 * logged as warnings and rethrown, so behavior seen by the caller is that of the wrapped creator.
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
	/// DebuggerStepThrough lets the debugger skip over this wrapper and go directly into the
	/// wrapped creator.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForVolumeConnectionPointViewRepresentationCreator :
		IViewRepresentationCreator
	{
		/// <summary>
		/// The guard calls come before the assignments; the wrapper holds only these two
		/// references.
		/// </summary>
		internal CallLoggerForVolumeConnectionPointViewRepresentationCreator(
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
			// A constant, not derived from the wrapped instance's type, so it names this creator
			// even when another one is wrapped.
			const string methodName = $"Eldeza.CadViewDocuments.VolumeConnectionPointViewRepresentationCreator.CreateViewRepresentation";
			StringBuilder sbArgs = new StringBuilder();
			// Values are formatted by ToString; a null parentProductInstanceData leaves an empty
			// value after the equals sign.
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
			sbArgs.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
			sbArgs.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

			// Begun after the entry log so that only the forwarded call is timed.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __retVal = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);

				stopwatch.Stop();
				// Duration is whole milliseconds: 4.8 ms is written as 4.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);

				return __retVal;
			}
			catch (Exception __ex)
			{
				// No duration is logged on failure and the stopwatch is not stopped; errors raised
				// before the try, such as a throwing ToString, are not logged here.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
				// Rethrows the same exception object with its stack trace preserved.
				throw;
			}
		}

		public Type DocumentType
		{
			get
			{
				const string methodName = $"Eldeza.CadViewDocuments.VolumeConnectionPointViewRepresentationCreator.get_{nameof(DocumentType)}";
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
				const string methodName = $"Eldeza.CadViewDocuments.VolumeConnectionPointViewRepresentationCreator.get_{nameof(DataType)}";
				StringBuilder sbArgs = new StringBuilder();

				// A getter takes no arguments, so this logs an empty Arguments value.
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
		/// The wrapped creator, called once per member call, with its result returned as is.
		/// </summary>
		private readonly IViewRepresentationCreator __item0;
		private readonly ILogger _logger;
	}
}
