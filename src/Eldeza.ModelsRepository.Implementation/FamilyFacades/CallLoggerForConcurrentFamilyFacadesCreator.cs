/*
 * Wraps an IConcurrentFamilyFacadesCreator so each TryCreateFamilyFacade call is logged with the
 * family argument, the success flag returned by the inner creator and the elapsed milliseconds. If
 * the inner call throws, a warning is logged instead.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyFacadesCreator : IConcurrentFamilyFacadesCreator
{
    private readonly IConcurrentFamilyFacadesCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFamilyFacadesCreator(
        IConcurrentFamilyFacadesCreator __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// The generic T is forwarded unchanged to the inner call, so the same class constraint and
    /// facade type apply; the logged name carries no T, so entries for different facade types
    /// differ only in the family text.
    /// </summary>
    public bool TryCreateFamilyFacade<T>(IReadOnlyFamily family, [MaybeNullWhen( false )] out T facade)
        where T : class
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadesCreator.TryCreateFamilyFacade";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.Families.IReadOnlyFamily family = {family} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The out facade is filled directly by the inner creator; only the boolean is logged,
            // never the facade itself.
            var ____result = __item0.TryCreateFamilyFacade( family, out facade );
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
