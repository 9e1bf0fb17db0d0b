/*
 * Wraps an ILeaderTransformStrategy so that each call to its two methods and its binding-kind
 * property is written to a logger at debug level before and after delegating to the wrapped
 * object. Each member follows one order: build an argument string, log the call, start a
 * stopwatch, call the inner strategy, stop the watch, log the result with the elapsed
 * milliseconds, and return the result unchanged. A thrown exception is logged as a warning and
 * rethrown, so callers see the same failure they would see without the wrapper. The wrapper holds
 * no state besides the two readonly references set once in the constructor.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these wrapper bodies and go straight into
    /// the wrapped strategy.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForBoundExtensionLeaderTransformStrategy : global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.ILeaderTransformStrategy
    {
        /// <summary>
        /// This is the strategy that does the real work, and every member ends in a call on it.
        /// </summary>
        private readonly global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.ILeaderTransformStrategy __item0;
        /// <summary>
        /// Receives the debug and warning entries.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both arguments are null-checked before any field is assigned, and a null for either
        /// throws out of the constructor.
        /// </summary>
        internal CallLoggerForBoundExtensionLeaderTransformStrategy(global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.ILeaderTransformStrategy __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger ?? throw new global::System.ArgumentNullException(nameof(logger));
            __item0 = __value;
        }

        public global::Eldeza.ModelsRepository.BasicData.LeaderPositionParameters GetGlobalLeaderPositions(global::Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase leader, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation)
        {
            // The logged name is a fixed string naming BoundExtensionLeaderTransformStrategy
            // rather than this wrapper type.
            var __methodMetadataName = "Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.BoundExtensionLeaderTransformStrategy.GetGlobalLeaderPositions";
            // Each argument is rendered through its ToString in an interpolated string and ends
            // with a space. For example, a leader that prints as L1 gives "...ILeaderBase leader =
            // L1 " followed by the next argument, and a null leader renders as an empty value.
            var __sb = new global::System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
            // This entry is logged before the stopwatch starts, so the time spent building and
            // writing it is not counted in the elapsed time.
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodMetadataName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The matrices are passed on with in, so the inner strategy reads the same values
                // the caller passed.
                var __retVal = __item0.GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
                __sw.Stop();
                // ElapsedMilliseconds is a whole number that truncates, so a call taking 0.8 ms
                // logs 0 ms.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodMetadataName, __retVal, __sw.ElapsedMilliseconds);
                return __retVal;
            }
            catch(global::System.Exception __ex)
            {
                // On failure the stopwatch is never stopped or reported and no return entry is
                // written; only this warning carries the exception.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodMetadataName, __ex);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Uses the same log, time and delegate sequence as GetGlobalLeaderPositions, but with
        /// three arguments and no world transformation.
        /// </summary>
        public global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(in global::Eldeza.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation)
        {
            var __methodMetadataName = "Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.BoundExtensionLeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties";
            var __sb = new global::System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
            __sb.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodMetadataName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __retVal = __item0.ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
                __sw.Stop();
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
        /// This value is fetched from the inner strategy on every read and logged, so each read
        /// produces two debug entries.
        /// </summary>
        public global::Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind LeaderPositionBindingKind
        {
            get
            {
                var __methodMetadataName = "Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.BoundExtensionLeaderTransformStrategy.get_LeaderPositionBindingKind";
                var __sb = new global::System.Text.StringBuilder();
                // A getter has no arguments, so the builder stays empty and the Arguments slot is
                // logged as an empty string.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodMetadataName, __sb.ToString());
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __retVal = __item0.LeaderPositionBindingKind;
                    __sw.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodMetadataName, __retVal, __sw.ElapsedMilliseconds);
                    return __retVal;
                }
                catch(global::System.Exception __ex)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodMetadataName, __ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Explicit interface members route calls made through ILeaderTransformStrategy into the
        /// public logging methods above, so calls made through the interface are logged as well.
        /// </summary>
        global::Eldeza.ModelsRepository.BasicData.LeaderPositionParameters global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.ILeaderTransformStrategy.GetGlobalLeaderPositions(global::Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase leader, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation) => GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);

        /// <summary>
        /// The conversion method is routed the same way.
        /// </summary>
        global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.LeaderFamilyPositionProperties global::Eldeza.ModelRepository.CommonFamilyHelpers.Leaders.ILeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties( in global::Eldeza.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation, in global::Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation) => ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
    }
}
