/*
 * Wraps an IConcurrentJointElementsSelectionProfileEditsApplier and logs calls to Apply. Apply
 * takes an edited simplified profile together with the normalized original profile and returns
 * profile data. Entry and result are logged at Debug, with the elapsed milliseconds. An exception
 * is logged as a Warning and then rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.JointElementsSelectionProfile.Data;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.JointElementsSelectionProfile;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementsSelectionProfileEditsApplier : IConcurrentJointElementsSelectionProfileEditsApplier
{
    private readonly IConcurrentJointElementsSelectionProfileEditsApplier __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJointElementsSelectionProfileEditsApplier(IConcurrentJointElementsSelectionProfileEditsApplier __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentJointElementsSelectionProfileEditsApplier>(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }

    public JointElementsSelectionProfileData Apply(JointElementsSelectionProfileSimplifiedForEditor editedSimplifiedProfile,
                                                  JointElementsSelectionProfileData normalizedOriginalProfile)
    {
        const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsSelectionProfileEditsApplier.Apply";

        var arguments = new StringBuilder();
        // Both profiles are formatted into the argument text before the inner call, so their
        // ToString runs even when Apply later throws.
        arguments.Append($"Eldeza.JointElementsSelectionProfile.Data.JointElementsSelectionProfileSimplifiedForEditor editedSimplifiedProfile = {editedSimplifiedProfile} ");
        arguments.Append($"Eldeza.JointElementsSelectionProfile.Data.JointElementsSelectionProfileData normalizedOriginalProfile = {normalizedOriginalProfile} ");

        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The arguments keep their order, edited simplified profile first and normalized
            // original second, matching the inner applier's parameters.
            JointElementsSelectionProfileData returnValue = this.__item0.Apply(editedSimplifiedProfile, normalizedOriginalProfile);
            stopwatch.Stop();

            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


            return returnValue;
        } catch (Exception exception)
        {
            // The exception is logged here and then rethrown, so an outer handler that also logs
            // it will produce a second entry.
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
