/*
 * Wraps an IConcurrentPredefinedFamilyInitializerAdapterProvider and logs each TryProvide call. It
 * logs the family type on entry, then the inner provider's boolean and the elapsed milliseconds,
 * or a warning with the exception if the inner call throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedFamilyInitializerAdapterProvider : IConcurrentPredefinedFamilyInitializerAdapterProvider
{
    private readonly IConcurrentPredefinedFamilyInitializerAdapterProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPredefinedFamilyInitializerAdapterProvider(
        IConcurrentPredefinedFamilyInitializerAdapterProvider __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// Follows the Try pattern of the inner provider: MaybeNullWhen(false) tells nullable analysis
    /// that initializerAdapter may be null when false is returned, and the wrapper passes that
    /// contract through unchanged.
    /// </summary>
    public bool TryProvide(Type family, [MaybeNullWhen( false )] out IPredefinedFamilyInitializerAdapter initializerAdapter)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentPredefinedFamilyInitializerAdapterProvider.TryProvide";
        var arguments = new StringBuilder();
        arguments.Append( $"System.Type family = {family} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The adapter goes straight from the inner provider to the caller through the out
            // parameter; the log shows only whether one was found.
            var ____result = __item0.TryProvide( family, out initializerAdapter );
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
