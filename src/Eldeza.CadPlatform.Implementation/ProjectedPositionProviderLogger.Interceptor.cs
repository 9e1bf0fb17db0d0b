/*
 * Logs every call to an IProjectedPositionProvider that converts positions between DCS and WCS or
 * projects points. Each method formats its inputs into one Arguments string and logs a Debug "is
 * called" line. It then times the forwarded call with a Stopwatch and logs the Boolean result with
 * the elapsed milliseconds. Exceptions are logged as a Warning and rethrown. Out parameters are
 * passed straight to the inner provider, so the caller receives exactly what that provider
 * assigned. The out positions themselves never appear in the log, only the Boolean outcome. The
 * class is public but its constructor is internal, so only this assembly can create one.
 */
using System;
using Eldeza.CadPlatform;
using Prisarix.Common.Logging;
using System.Diagnostics;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Text;

namespace Eldeza.CadPlatform.Implementation {
	/// <inheritdoc />
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	public sealed class CallLoggerForProjectedPositionProvider : global::Eldeza.CadPlatform.Implementation.IProjectedPositionProvider {
		#region Constructors and fields
		/// <summary>
		/// Provider that performs every transform and projection. This wrapper adds logging only
		/// and never alters inputs or outputs.
		/// </summary>
		readonly global::Eldeza.CadPlatform.Implementation.IProjectedPositionProvider __item0;

		readonly ILogger _logger;

		/// <summary>
		/// Initializes new instance of CallLoggerForProjectedPositionProvider type instance
		/// </summary>
		/// <param name="__value">Instance of object with implementaton of interface Eldeza.CadPlatform.IProjectedPositionProvider</param>
		/// <param name="logger">Logger for type 'Eldeza.CadPlatform.Implementation.ProjectedPositionProvider'</param>
		internal CallLoggerForProjectedPositionProvider(IProjectedPositionProvider __value, ILogger logger) {
			// Null checks run before either field is set, so a null argument throws before the
			// wrapper exists.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		#endregion

		/// <inheritdoc />
		public Boolean TryTransformPositionDcsToWcs(in Position3D position, CadDocumentCookie document, out Position3D transformedPosition) {
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectedPositionProvider.TryTransformPositionDcsToWcs";
			StringBuilder __sb = new StringBuilder();
			// Each argument is appended with its full type name and a trailing space. For example,
			// the Arguments value here is "Prisarix.Common.ValueObjects.Common.Position3D position
			// = P Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = D ", where P
			// and D are the ToString results of the two values.
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D position = {position} ");
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				// The out parameter is handed to the inner call directly. If that call throws,
				// this method assigns nothing and the exception propagates.
				Boolean result = __item0.TryTransformPositionDcsToWcs(position, document, out transformedPosition);
				stopwatch.Stop();
				// ElapsedMilliseconds is a truncated whole number, so a transform that finishes in
				// 0.7 ms is logged as 0.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public Boolean TryTransformPositionWcsToDcs(in Position3D position, CadDocumentCookie document, out Position3D transformedPosition) {
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectedPositionProvider.TryTransformPositionWcsToDcs";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D position = {position} ");
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				Boolean result = __item0.TryTransformPositionWcsToDcs(position, document, out transformedPosition);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public Boolean TryTransformPositionWcsToDcsWithGrounding(in Position3D position, CadDocumentCookie document, out Position3D transformedPosition) {
			// This overload and the one taking a PointHistory log the same method name. Only the
			// Arguments text, which includes pointHistory for the other overload, tells the two
			// apart.
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectedPositionProvider.TryTransformPositionWcsToDcsWithGrounding";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D position = {position} ");
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				// The three-argument overload is forwarded to the matching three-argument inner
				// overload, not to the PointHistory version.
				Boolean result = __item0.TryTransformPositionWcsToDcsWithGrounding(position, document, out transformedPosition);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public Boolean TryTransformPositionWcsToDcsWithGrounding(in Position3D position, PointHistory pointHistory, CadDocumentCookie document, out Position3D transformedPosition) {
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectedPositionProvider.TryTransformPositionWcsToDcsWithGrounding";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D position = {position} ");
			// pointHistory is formatted with its ToString. A null value would appear as an empty
			// string and still be forwarded.
			__sb.Append($"Prisarix.CadInterop.Services.PointHistory pointHistory = {pointHistory} ");
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				Boolean result = __item0.TryTransformPositionWcsToDcsWithGrounding(position, pointHistory, document, out transformedPosition);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public Boolean TryTransformPositionDcsToWcsWithGrounding(in Position3D position, CadDocumentCookie documentCookie, out Position3D transformedPosition) {
			// The document parameter is named documentCookie here, and the logged argument label
			// follows that name.
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectedPositionProvider.TryTransformPositionDcsToWcsWithGrounding";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D position = {position} ");
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentCookie = {documentCookie} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				Boolean result = __item0.TryTransformPositionDcsToWcsWithGrounding(position, documentCookie, out transformedPosition);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public Boolean TryTransformPositionDcsToWcsWithGrounding(in Position3D position, PointHistory pointHistory, CadDocumentCookie document, out Position3D transformedPosition) {
			// Shares its logged method name with the overload above. The pointHistory entry in
			// Arguments is what distinguishes them.
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectedPositionProvider.TryTransformPositionDcsToWcsWithGrounding";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D position = {position} ");
			__sb.Append($"Prisarix.CadInterop.Services.PointHistory pointHistory = {pointHistory} ");
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				Boolean result = __item0.TryTransformPositionDcsToWcsWithGrounding(position, pointHistory, document, out transformedPosition);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public Boolean TryGetOrthoSnappedProjectedPoint(CadDocumentCookie documentCookie, in Position3D lastPoint, in Position3D rawPoint, in Vector3 cameraDir, out Position3D result) {
			// Like TryGetProjectedPoint below, this logs four arguments, with cameraDir formatted
			// as a Vector3.
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectedPositionProvider.TryGetOrthoSnappedProjectedPoint";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentCookie = {documentCookie} ");
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D lastPoint = {lastPoint} ");
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D rawPoint = {rawPoint} ");
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Vector3 cameraDir = {cameraDir} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				// The out parameter is named result, so the Boolean is held in returnValue
				// instead.
				Boolean returnValue = __item0.TryGetOrthoSnappedProjectedPoint(documentCookie, lastPoint, rawPoint, cameraDir, out result);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public Boolean TryGetProjectedPoint(CadDocumentCookie documentCookie, in Position3D lastPoint, in Position3D rawPoint, in Vector3 cameraDir, out Position3D projectedPoint) {
			// Identical in shape to TryGetOrthoSnappedProjectedPoint, but it forwards to the inner
			// TryGetProjectedPoint.
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectedPositionProvider.TryGetProjectedPoint";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentCookie = {documentCookie} ");
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D lastPoint = {lastPoint} ");
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Position3D rawPoint = {rawPoint} ");
			__sb.Append($"Prisarix.Common.ValueObjects.Common.Vector3 cameraDir = {cameraDir} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				// projectedPoint is assigned only by the inner provider. Whatever it leaves there
				// on a false return reaches the caller unchanged.
				Boolean returnValue = __item0.TryGetProjectedPoint(documentCookie, lastPoint, rawPoint, cameraDir, out projectedPoint);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
	}
}
