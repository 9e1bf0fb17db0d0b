/*
 * Wraps an IConcurrentJointElementsSelectionProfileBuilder and logs calls to BuildNormalized,
 * which turns a product and a list of supported element types into selection profile data. The
 * call is logged at Debug before and after, with the elapsed milliseconds. If the builder throws,
 * the exception is logged as a Warning and rethrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper, so stepping into BuildNormalized
/// lands in the inner builder.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementsSelectionProfileBuilder : IConcurrentJointElementsSelectionProfileBuilder
{
    private readonly IConcurrentJointElementsSelectionProfileBuilder __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJointElementsSelectionProfileBuilder(IConcurrentJointElementsSelectionProfileBuilder __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentJointElementsSelectionProfileBuilder>(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }

    public JointElementsSelectionProfileData BuildNormalized(IReadOnlyProduct profile, ConstantList<SelectionProfileJointElementType> supportedElementTypes)
    {
        const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsSelectionProfileBuilder.BuildNormalized";

        var arguments = new StringBuilder();
        // The product is logged through its ToString, so the entry shows whatever text the
        // IReadOnlyProduct implementation produces. The builder still receives the same object.
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct profile = {profile} ");
        arguments.Append(
                   $"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.SelectionProfileJointElementType> supportedElementTypes = {supportedElementTypes} ");

        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The result is returned exactly as the inner builder produced it; the wrapper only
            // hands it to the logger as ReturnValue.
            JointElementsSelectionProfileData returnValue = this.__item0.BuildNormalized(profile, supportedElementTypes);
            stopwatch.Stop();

            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


            return returnValue;
        } catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrows the original exception, so the caller's handling is unaffected by the
            // logging.
            throw;
        }
    }
}
