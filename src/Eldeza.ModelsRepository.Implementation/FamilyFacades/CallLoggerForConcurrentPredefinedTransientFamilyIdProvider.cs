/*
 * Wraps one object that serves as both an IConcurrentPredefinedTransientFamilyIdProvider and an
 * IConcurrentTransientFamilyIdentificationService, and exposes both interfaces itself. GetObjectId
 * and IsTransientFamily are forwarded to that object, with debug entries on call and return and a
 * warning on failure. The constructor takes the object as object and casts it to each interface,
 * so a single instance must implement both. The two fields then hold the same reference under
 * different types.
 */
using System;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedTransientFamilyIdProvider : IConcurrentPredefinedTransientFamilyIdProvider, IConcurrentTransientFamilyIdentificationService
{
    private readonly IConcurrentPredefinedTransientFamilyIdProvider __item0;
    /// <summary>
    /// Same instance as __item0, typed as the identification service; IsTransientFamily calls go
    /// through this field.
    /// </summary>
    private readonly IConcurrentTransientFamilyIdentificationService __item1;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPredefinedTransientFamilyIdProvider(
        object __value,
        ILogger logger)
    {
        // The null check comes before the casts, since casting null would succeed and leave both
        // fields null.
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        // An explicit cast throws InvalidCastException if __value lacks the interface, so an
        // object implementing only one of the two fails at construction rather than on first call.
        __item0 = (IConcurrentPredefinedTransientFamilyIdProvider)__value;
        __item1 = (IConcurrentTransientFamilyIdentificationService)__value;
    }

    public RepositoryObjectId GetObjectId(IPredefinedFamilyDescription familyDescription)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentPredefinedTransientFamilyIdProvider.GetObjectId";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription familyDescription = {familyDescription} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetObjectId( familyDescription );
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

    public bool IsTransientFamily(DataProvider.FamilyId familyId)
    {
        // Logged under the provider's name, like GetObjectId, even though the call is served
        // through the identification service interface.
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentPredefinedTransientFamilyIdProvider.IsTransientFamily";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item1.IsTransientFamily( familyId );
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
