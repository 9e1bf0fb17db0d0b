/*
 * Wraps another view representation creator so that each call to it is logged at debug level when
 * it starts and when it returns, along with how long the inner call took. Each member follows the
 * same steps: it formats its arguments into one text and logs the call. Then it starts a
 * stopwatch, calls the wrapped instance, and logs the result and elapsed milliseconds. A failure
 * is logged as a warning and rethrown, so callers get the same values and exceptions as from the
 * wrapped creator.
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
	/// DebuggerStepThrough makes the debugger step over these members, so stepping into a call
	/// lands in the wrapped creator instead of the logging code.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForViewClipReferenceRepresentationCreator :
		IViewRepresentationCreator
	{
		/// <summary>
		/// Both guard calls run before either field is set, and these two fields are the wrapper's
		/// only state.
		/// </summary>
		internal CallLoggerForViewClipReferenceRepresentationCreator(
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
			// Fixed text: the log shows this name whatever creator was passed in, so renaming the
			// wrapped class means editing this string.
			const string methodName = $"Eldeza.CadViewDocuments.ViewClipReferenceRepresentationCreator.CreateViewRepresentation";
			StringBuilder sbArgs = new StringBuilder();
			// Each value enters the text through its ToString, and a null
			// parentProductInstanceData appears as nothing after the equals sign.
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
			sbArgs.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
			sbArgs.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
			sbArgs.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, sbArgs.ToString());

			// Started only after the entry log, so the measured time covers the inner call and not
			// the argument formatting.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __retVal = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);

				stopwatch.Stop();
				// ElapsedMilliseconds is a whole count, so a call taking 2.7 ms is logged as 2.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);

				return __retVal;
			}
			catch (Exception __ex)
			{
				// On this path the stopwatch is never stopped and no time is logged; anything
				// thrown while formatting or logging on entry happens before the try and gets no
				// warning.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
				// A bare throw keeps the original stack trace.
				throw;
			}
		}

		public Type DocumentType
		{
			get
			{
				const string methodName = $"Eldeza.CadViewDocuments.ViewClipReferenceRepresentationCreator.get_{nameof(DocumentType)}";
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
				const string methodName = $"Eldeza.CadViewDocuments.ViewClipReferenceRepresentationCreator.get_{nameof(DataType)}";
				StringBuilder sbArgs = new StringBuilder();

				// A getter has no arguments, so the Arguments placeholder gets an empty string.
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
		/// Each public member forwards to this exactly once per call and returns its result
		/// unchanged.
		/// </summary>
		private readonly IViewRepresentationCreator __item0;
		private readonly ILogger _logger;
	}
}
