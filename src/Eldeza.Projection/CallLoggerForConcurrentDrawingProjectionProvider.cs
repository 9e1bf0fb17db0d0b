/*
 * Wraps one object that implements the drawing projection interfaces and forwards each call to it.
 * Every method writes a debug entry with the formatted arguments before the call, and another with
 * the result and elapsed milliseconds after it. The constructor casts the single wrapped object to
 * each interface once, so every call reaches the same instance through __item2 or __item3. A
 * failing call is logged as a warning and rethrown, so callers get the same exception they would
 * get without the wrapper.
 */
using System.Diagnostics;
using System.Text;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using Eldeza.Interceptors;

namespace Eldeza.Projection
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding methods, so stepping into
    /// a call goes straight into the wrapped provider's code.
    /// </summary>
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentDrawingProjectionProvider : global::Eldeza.Projection.IConcurrentDrawingProjectionProvider, global::Eldeza.Projection.IConcurrentDrawingProjectionStorage
    {
        /// <summary>
        /// All four fields reference the same wrapped object, seen through a different interface
        /// each.
        /// </summary>
        private readonly global::Eldeza.Projection.IConcurrentDrawingProjectionProvider __item0;
        private readonly global::Eldeza.Projection.IConcurrentDrawingProjectionStorage __item1;
        private readonly global::Eldeza.Projection.IConcurrentProjectionProvider __item2;
        private readonly global::Eldeza.Projection.IConcurrentProjectionStorage __item3;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentDrawingProjectionProvider(
            object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null checks run before the casts. Each explicit cast below throws
            // InvalidCastException if the object lacks that interface, so a wrong object fails
            // here at construction rather than at its first call.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.Projection.IConcurrentDrawingProjectionProvider)__value;
            __item1 = (global::Eldeza.Projection.IConcurrentDrawingProjectionStorage)__value;
            __item2 = (global::Eldeza.Projection.IConcurrentProjectionProvider)__value;
            __item3 = (global::Eldeza.Projection.IConcurrentProjectionStorage)__value;
        }
        public global::Eldeza.Projection.ProjectionWithPrecision? GetTopInstanceProjectionWithPrecision(
            global::Eldeza.ModelsRepository.DataProvider.ViewId viewId,
            global::Eldeza.ModelsRepository.DataProvider.InstanceId representationId)
        {
            // The logged name is fixed text for the concrete provider method, not for this wrapper
            // class.
            string name = "Eldeza.Projection.ConcurrentDrawingProjectionProvider.GetTopInstanceProjectionWithPrecision";
            StringBuilder sb = new StringBuilder();
            // The interpolation formats each argument with its ToString. The trailing space
            // separates the arguments inside the single Arguments value.
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {(($"{viewId}"))} ");
            sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(representationId)} = {(($"{representationId}"))} ");
            // MethodName and Arguments are named placeholders filled from the following parameters
            // in order, not interpolated into the template.
            _logger.Debug("{MethodName} is called {Arguments}", name, sb.ToString());
            // The stopwatch is stopped and read only on the success path. When the call throws, no
            // timing entry is written and only the warning appears.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = this.__item2.GetTopInstanceProjectionWithPrecision(viewId, representationId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the caught exception with its original stack trace, so
                // the wrapper adds only the log entry.
                _logger.Warning("{MethodName} throws {@Exception}", name, ex);
                throw;
            }
        }
        public bool TryGetIsolatedProjection(
            global::Eldeza.ModelsRepository.DataProvider.ViewId viewId,
            global::Eldeza.Projection.TransformedMesh transformedMesh,
            out global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Prisarix.Common.ValueObjects.Common.Polyline3D> projection)
        {
            string name = "Eldeza.Projection.ConcurrentDrawingProjectionProvider.TryGetIsolatedProjection";
            StringBuilder sb = new StringBuilder();
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {(($"{viewId}"))} ");
            sb.Append($"Eldeza.Projection.TransformedMesh {nameof(transformedMesh)} = {(($"{transformedMesh}"))} ");
            _logger.Debug("{MethodName} is called {Arguments}", name, sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The out list is passed straight through from the wrapped call. Only the bool
                // result is logged, so a hit and a miss differ in the log only by true or false,
                // not by the projection.
                var __result = this.__item2.TryGetIsolatedProjection(viewId, transformedMesh, out projection);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", name, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", name, ex);
                throw;
            }
        }
        public void SetIsolatedProjection(
            global::Eldeza.ModelsRepository.DataProvider.ViewId viewId,
            global::Eldeza.Projection.TransformedMesh transformedMesh,
            global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Prisarix.Common.ValueObjects.Common.Polyline3D> projection)
        {
            string name = "Eldeza.Projection.ConcurrentDrawingProjectionProvider.SetIsolatedProjection";
            StringBuilder sb = new StringBuilder();
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {(($"{viewId}"))} ");
            sb.Append($"Eldeza.Projection.TransformedMesh {nameof(transformedMesh)} = {(($"{transformedMesh}"))} ");
            // The list is formatted with its own ToString, so what appears depends on that type.
            sb.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Prisarix.Common.ValueObjects.Common.Polyline3D> {nameof(projection)} = {(($"{projection}"))} ");
            _logger.Debug("{MethodName} is called {Arguments}", name, sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item2.SetIsolatedProjection(viewId, transformedMesh, projection);
                stopwatch.Stop();
                // Void methods log completion and elapsed time without a return value.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", name, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", name, ex);
                throw;
            }
        }
        public void UpdateProjection(
            global::Eldeza.ModelsRepository.DataProvider.ViewId viewId,
            global::Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<global::Eldeza.ModelsRepository.DataProvider.InstanceId, global::Eldeza.Projection.ProjectionWithPrecision> projectionsByInstance)
        {
            string name = "Eldeza.Projection.ConcurrentDrawingProjectionProvider.UpdateProjection";
            StringBuilder sb = new StringBuilder();
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {(($"{viewId}"))} ");
            // The dictionary argument is never formatted. This fixed text stands in its place, so
            // only the view id from this call reaches the log.
            sb.Append("Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<Eldeza.ModelsRepository.DataProvider.InstanceId, Eldeza.Projection.ProjectionWithPrecision> projectionsByInstance = RefLike type without ToString() method ");
            _logger.Debug("{MethodName} is called {Arguments}", name, sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item3.UpdateProjection(viewId, projectionsByInstance);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", name, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", name, ex);
                throw;
            }
        }
        public void RemoveProjections(
            global::Eldeza.ModelsRepository.DataProvider.ViewId viewId,
            global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.InstanceId> idsToRemove)
        {
            string name = "Eldeza.Projection.ConcurrentDrawingProjectionProvider.RemoveProjections";
            StringBuilder sb = new StringBuilder();
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {(($"{viewId}"))} ");
            // As in UpdateProjection, the ids are not formatted, and only the view id identifies
            // the call in the log.
            sb.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.InstanceId> idsToRemove = RefLike type without ToString() method ");
            _logger.Debug("{MethodName} is called {Arguments}", name, sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item3.RemoveProjections(viewId, idsToRemove);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", name, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", name, ex);
                throw;
            }
        }
        public void RemoveProjections(
            global::Eldeza.ModelsRepository.DataProvider.ViewId viewId)
        {
            // Both RemoveProjections overloads log the same name. Entries from the two are told
            // apart only by the Arguments text, which here holds just the view id.
            string name = "Eldeza.Projection.ConcurrentDrawingProjectionProvider.RemoveProjections";
            StringBuilder sb = new StringBuilder();
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {(($"{viewId}"))} ");
            _logger.Debug("{MethodName} is called {Arguments}", name, sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // This forwards to the overload that drops everything stored for the view, not
                // just selected instances.
                this.__item3.RemoveProjections(viewId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", name, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", name, ex);
                throw;
            }
        }
    }
}
