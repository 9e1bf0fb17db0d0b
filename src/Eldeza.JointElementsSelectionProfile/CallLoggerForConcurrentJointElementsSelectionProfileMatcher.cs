/*
 * Wraps an IConcurrentJointElementsSelectionProfileMatcher and logs calls to GetMatchingProducts,
 * which maps product ids to profile matches for a given profile read through repository access.
 * The call is logged at Debug before and after, with the elapsed milliseconds. An exception is
 * logged as a Warning and rethrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper, so stepping into
/// GetMatchingProducts lands in the inner matcher, and a breakpoint is needed to stop inside this
/// class.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementsSelectionProfileMatcher : IConcurrentJointElementsSelectionProfileMatcher
{
    private readonly IConcurrentJointElementsSelectionProfileMatcher __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJointElementsSelectionProfileMatcher(IConcurrentJointElementsSelectionProfileMatcher __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentJointElementsSelectionProfileMatcher>(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }

    public ConstantDictionary<ProductId, JointElementsProfileMatch> GetMatchingProducts(IRepositoryReadAccess readAccess,
                                                                                        JointElementsSelectionProfileData profile)
    {
        const string methodName = "Eldeza.JointElementsSelectionProfile.ConcurrentJointElementsSelectionProfileMatcher.GetMatchingProducts";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.JointElementsSelectionProfile.Data.JointElementsSelectionProfileData profile = {profile} ");

        this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            ConstantDictionary<ProductId, JointElementsProfileMatch> returnValue = this.__item0.GetMatchingProducts(readAccess, profile);
            // The Stopwatch is stopped right after the inner call, so the logged time excludes the
            // Debug call that writes the result.
            stopwatch.Stop();

            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);


            return returnValue;
        } catch (Exception exception)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrows the original exception after the Warning, so the matcher's failure reaches
            // the caller unchanged.
            throw;
        }
    }
}
