/*
 * Passes GenerateFamilyFacadeCreator calls through to a wrapped
 * IConcurrentFamilyFacadeImplementationGenerator. It logs the familyDescription argument, the
 * returned creator and the elapsed time at debug level, and the exception at warning level if
 * generation throws.
 */
using System;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyFacadeImplementationGenerator : IConcurrentFamilyFacadeImplementationGenerator
{
    private readonly IConcurrentFamilyFacadeImplementationGenerator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFamilyFacadeImplementationGenerator(
        IConcurrentFamilyFacadeImplementationGenerator __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        __item0 = __value;
    }

    public IFamilyFacadeCreator<IFamilyFacadeBase> GenerateFamilyFacadeCreator(IFamilyFacadeInformationProvider familyDescription)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeImplementationGenerator.GenerateFamilyFacadeCreator";
        var arguments = new StringBuilder();
        // The argument is rendered by string interpolation, which calls its ToString; a null
        // familyDescription shows as nothing after the equals sign, and the call still goes on,
        // since this wrapper does no null check of its own.
        arguments.Append( $"Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeInformationProvider familyDescription = {familyDescription} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GenerateFamilyFacadeCreator( familyDescription );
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
            // Failure is logged without elapsed time, then rethrown unchanged so the caller
            // handles generation errors exactly as with the unwrapped generator.
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
            throw;
        }
    }
}
