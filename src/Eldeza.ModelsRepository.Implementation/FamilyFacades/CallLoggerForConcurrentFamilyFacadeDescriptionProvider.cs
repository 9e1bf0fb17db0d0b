/*
 * Forwards both getters of IConcurrentFamilyFacadeDescriptionProvider, the predefined descriptions
 * and the custom facade descriptions, to a wrapped instance and logs around each read. Each getter
 * logs a debug entry on entry. It then logs a debug entry with the returned list and the elapsed
 * milliseconds, or on failure a warning carrying the exception before rethrowing it. The two
 * getters share only the wrapped instance and the logger, and neither keeps state between calls.
 */
using System;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyFacadeDescriptionProvider : IConcurrentFamilyFacadeDescriptionProvider
{
    /// <summary>
    /// The wrapped provider; every getter reads through it on each call, so the returned lists are
    /// whatever it yields at that moment.
    /// </summary>
    private readonly IConcurrentFamilyFacadeDescriptionProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFamilyFacadeDescriptionProvider(
        IConcurrentFamilyFacadeDescriptionProvider __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        __item0 = __value;
    }

    public ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions
    {
        get
        {
            string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeDescriptionProvider.get_PredefinedFamilyDescriptions";
            // Getters take no arguments, so nothing is appended and the Arguments slot of the
            // entry message carries no text.
            var arguments = new StringBuilder();
            _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var ____result = __item0.PredefinedFamilyDescriptions;
                stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    ____result,
                    stopwatch.ElapsedMilliseconds
                );
                return ____result;
            }
            catch( Exception exception )
            {
                _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
                // throw; rethrows the same exception with its original stack trace, so callers see
                // the inner provider's failure unchanged; the stopwatch is never stopped or
                // reported on this path.
                throw;
            }
        }
    }

    public ConstantList<IFamilyFacadeInformationProvider> CustomFamilyFacadeDescriptions
    {
        get
        {
            string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeDescriptionProvider.get_CustomFamilyFacadeDescriptions";
            var arguments = new StringBuilder();
            _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var ____result = __item0.CustomFamilyFacadeDescriptions;
                stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    ____result,
                    stopwatch.ElapsedMilliseconds
                );
                return ____result;
            }
            catch( Exception exception )
            {
                _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
                throw;
            }
        }
    }
}
