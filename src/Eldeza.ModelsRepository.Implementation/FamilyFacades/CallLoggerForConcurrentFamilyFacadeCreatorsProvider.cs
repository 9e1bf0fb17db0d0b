/*
 * Wraps another IConcurrentFamilyFacadeCreatorsProvider and forwards its single
 * FamilyFacadeCreators getter, logging around the read. It writes a debug entry before the call
 * and a debug entry with the returned dictionary and elapsed milliseconds after it. If the inner
 * getter throws, it writes a warning with the exception instead. Nothing is cached, so each read
 * reaches the inner provider.
 */
using System;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these members, so stepping into
/// FamilyFacadeCreators lands in the wrapped provider.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyFacadeCreatorsProvider : IConcurrentFamilyFacadeCreatorsProvider
{
    private readonly IConcurrentFamilyFacadeCreatorsProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFamilyFacadeCreatorsProvider(
        IConcurrentFamilyFacadeCreatorsProvider __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        __item0 = __value;
    }

    public ConstantDictionary<
        FamilyFacadeId,
        IFamilyFacadeCreator<
            IFamilyFacadeBase
        >
    > FamilyFacadeCreators
    {
        get
        {
            // The logged name is fixed text naming ConcurrentFamilyFacadeCreatorsProvider's
            // getter, whatever implementation actually sits in __item0.
            string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeCreatorsProvider.get_FamilyFacadeCreators";
            var arguments = new StringBuilder();
            _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var ____result = __item0.FamilyFacadeCreators;
                // The stopwatch is stopped before logging so the logger's own cost is left out;
                // ElapsedMilliseconds drops the fraction, so a 0.7 ms read is logged as 0.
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
