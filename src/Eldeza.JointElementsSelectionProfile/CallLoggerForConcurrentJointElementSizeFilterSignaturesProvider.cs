/*
 * Wraps an IConcurrentJointElementSizeFilterSignaturesProvider so that each call to
 * GetSizeFilterSignaturesOrThrow is logged. It writes a Debug entry with the element type before
 * the call. It writes a second Debug entry with the result and the elapsed milliseconds after the
 * call. If the inner call throws, it writes a Warning with the exception. The wrapper holds only
 * the inner provider and the logger, so results and exceptions pass through unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.JointElementsSelectionProfile;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementSizeFilterSignaturesProvider : IConcurrentJointElementSizeFilterSignaturesProvider
{
    private readonly IConcurrentJointElementSizeFilterSignaturesProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJointElementSizeFilterSignaturesProvider(IConcurrentJointElementSizeFilterSignaturesProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentJointElementSizeFilterSignaturesProvider>(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }

    public ConstantList<JointElementConnectionSizeFilterSignature> GetSizeFilterSignaturesOrThrow(SelectionProfileJointElementType elementType)
    {
        // The name is the wrapped implementation's method, not this wrapper's, so log entries read
        // as calls to the concrete provider.
        const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementSizeFilterSignaturesProvider.GetSizeFilterSignaturesOrThrow";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.SelectionProfileJointElementType elementType = {elementType} ");

        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            ConstantList<JointElementConnectionSizeFilterSignature> returnValue = this.__item0.GetSizeFilterSignaturesOrThrow(elementType);
            // The Stopwatch is stopped only on the success path, so a failed call is logged
            // without any elapsed time.
            stopwatch.Stop();

            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                               methodName,
                               returnValue,
                               stopwatch.ElapsedMilliseconds);


            return returnValue;
        } catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the original exception with its stack trace, so callers see
            // the same failure they would see without the wrapper.
            throw;
        }
    }
}
