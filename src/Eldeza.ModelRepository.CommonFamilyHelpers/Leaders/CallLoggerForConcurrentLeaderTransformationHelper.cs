/*
 * Logs calls to an object that serves as both an IConcurrentLeaderTransformationHelper and an
 * IConcurrentLeaderGlobalPositionProvider, and exposes both interfaces itself. The constructor
 * takes that object as a plain object and keeps two typed views of it. GetGlobalPositions goes to
 * the provider view, and ConvertGlobalLeaderPositionsToPositionsProperties goes to the helper
 * view. Each call writes a debug entry with its arguments, times the inner call, writes a debug
 * entry with the result and elapsed milliseconds, and on an exception writes a warning and
 * rethrows.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders
{
    /// <summary>
    /// DebuggerStepThrough lets the debugger pass over the wrapper and into the wrapped object.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentLeaderTransformationHelper : global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.IConcurrentLeaderTransformationHelper, global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.IConcurrentLeaderGlobalPositionProvider
    {
        /// <summary>
        /// Provider view of the wrapped object, used only by GetGlobalPositions.
        /// </summary>
        private readonly global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.IConcurrentLeaderGlobalPositionProvider __item0;
        /// <summary>
        /// Helper view of the same object, used only by the conversion method.
        /// </summary>
        private readonly global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.IConcurrentLeaderTransformationHelper __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Accepts object and casts it to each interface below. An object that lacks either
        /// interface makes the matching cast throw InvalidCastException, after both null checks
        /// have passed.
        /// </summary>
        internal CallLoggerForConcurrentLeaderTransformationHelper(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger ?? throw new global::System.ArgumentNullException(nameof(logger));
            // Both casts refer to the same instance, so anything changed through one view is seen
            // through the other.
            __item0 = (global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.IConcurrentLeaderGlobalPositionProvider)__value;
            __item1 = (global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.IConcurrentLeaderTransformationHelper)__value;
        }

        public global::Eldeza.ModelsRepository.BasicData.LeaderPositionParameters GetGlobalPositions(global::Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase leader, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation)
        {
            // Fixed name of ConcurrentLeaderTransformationHelper.GetGlobalPositions, used as the
            // MethodName in every entry this call writes.
            var __methodMetadataName = "Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.ConcurrentLeaderTransformationHelper.GetGlobalPositions";
            var __sb = new global::System.Text.StringBuilder();
            // Arguments are joined as "type name = value " with a trailing space after each. There
            // are four of them here, so the logged text holds four such pieces.
            __sb.Append($"Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodMetadataName, __sb.ToString());
            // Timing begins after the call entry is written and stops right after the inner call,
            // so only the delegated work is measured.
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Delegates through the provider view, not the helper view.
                var __retVal = __item0.GetGlobalPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
                __sw.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodMetadataName, __retVal, __sw.ElapsedMilliseconds);
                return __retVal;
            }
            catch(global::System.Exception __ex)
            {
                // No return entry is written on failure; the warning carries the exception, and
                // the bare throw keeps its stack trace.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodMetadataName, __ex);
                throw;
            }
        }

        public global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(global::Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind leaderPositionBindingKind, in global::Eldeza.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation)
        {
            var __methodMetadataName = "Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.ConcurrentLeaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties";
            var __sb = new global::System.Text.StringBuilder();
            // The binding kind is an enum, so it is logged by its member name, such as
            // PartiallyBound, or by its number if the value has no named member.
            __sb.Append($"Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind leaderPositionBindingKind = {leaderPositionBindingKind} ");
            __sb.Append($"Eldeza.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodMetadataName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Delegates through the helper view, passing the binding kind by value and the
                // rest by readonly reference.
                var __retVal = __item1.ConvertGlobalLeaderPositionsToPositionsProperties(leaderPositionBindingKind, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
                __sw.Stop();
                // ElapsedMilliseconds truncates to whole milliseconds, so a 1.9 ms call logs 1.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodMetadataName, __retVal, __sw.ElapsedMilliseconds);
                return __retVal;
            }
            catch(global::System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodMetadataName, __ex);
                throw;
            }
        }

        /// <summary>
        /// Calls made through IConcurrentLeaderTransformationHelper land in the public logging
        /// method above.
        /// </summary>
        global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.LeaderFamilyPositionProperties global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.IConcurrentLeaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties( global::Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind leaderPositionBindingKind, in global::Eldeza.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation) => ConvertGlobalLeaderPositionsToPositionsProperties(leaderPositionBindingKind, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);

        /// <summary>
        /// Calls made through IConcurrentLeaderGlobalPositionProvider are routed the same way, so
        /// both interface paths are logged.
        /// </summary>
        global::Eldeza.ModelsRepository.BasicData.LeaderPositionParameters global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.IConcurrentLeaderGlobalPositionProvider.GetGlobalPositions( global::Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase leader, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation) => GetGlobalPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
    }
}
