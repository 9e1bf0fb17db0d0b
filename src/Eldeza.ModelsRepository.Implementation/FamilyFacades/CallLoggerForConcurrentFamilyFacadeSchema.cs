/*
 * Wraps an IConcurrentFamilyFacadeSchema and forwards each of its lookups to the wrapped schema,
 * along with the PredefinedFamilyDescriptions list. The lookups map interface types, facade ids
 * and family descriptions to one another. Every member follows the same sequence: render the
 * arguments into text, log a debug entry, time the inner call with a stopwatch, log the result and
 * whole elapsed milliseconds, and return the result unchanged. If the inner call throws, a warning
 * with the exception is logged and the exception is rethrown, so lookup failures behave as they
 * would without the wrapper. The wrapper holds no state beyond the inner schema and the logger,
 * both fixed at construction.
 */
using System;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Adds logging only; it changes no return value, argument or exception of the schema it wraps.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyFacadeSchema : IConcurrentFamilyFacadeSchema
{
    /// <summary>
    /// All eight members delegate to this instance, which is readonly and so never replaced after
    /// construction.
    /// </summary>
    private readonly IConcurrentFamilyFacadeSchema __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFamilyFacadeSchema(
        IConcurrentFamilyFacadeSchema __value,
        ILogger logger)
    {
        // Arguments are checked before assignment, so a failed check stops construction before any
        // field is set.
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        __item0 = __value;
    }

    public IPredefinedFamilyDescription GetPredefinedFamilyDescription(Type ifaceType)
    {
        // Both GetPredefinedFamilyDescription overloads log the same method name, so their entries
        // are told apart only by the argument text: "System.Type ifaceType = ..." here versus
        // "FamilyFacadeId facadeId = ..." in the other overload.
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema.GetPredefinedFamilyDescription";
        var arguments = new StringBuilder();
        // Type.ToString gives the namespace-qualified name, for example System.String, so the
        // entry shows which interface was looked up.
        arguments.Append( $"System.Type ifaceType = {ifaceType} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetPredefinedFamilyDescription( ifaceType );
            // Stopped right after the inner call so the figure covers only the lookup, not
            // argument formatting or logging; a 2.9 ms lookup is logged as 2 because
            // ElapsedMilliseconds drops the fraction.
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
            // No stopwatch value is logged on failure; the exception is rethrown with throw;,
            // keeping its original stack trace for callers.
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
            throw;
        }
    }

    /// <summary>
    /// Same lookup keyed by facade id instead of interface type; the id is formatted with its own
    /// ToString, which decides what the log shows.
    /// </summary>
    public IPredefinedFamilyDescription GetPredefinedFamilyDescription(FamilyFacadeId facadeId)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema.GetPredefinedFamilyDescription";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.DataProvider.FamilyFacadeId facadeId = {facadeId} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetPredefinedFamilyDescription( facadeId );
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

    /// <summary>
    /// Custom families come back as an IFamilyFacadeInformationProvider rather than an
    /// IPredefinedFamilyDescription; the result is passed through and logged exactly as the inner
    /// schema returns it.
    /// </summary>
    public IFamilyFacadeInformationProvider GetCustomFamilyDescription(Type ifaceType)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema.GetCustomFamilyDescription";
        var arguments = new StringBuilder();
        arguments.Append( $"System.Type ifaceType = {ifaceType} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetCustomFamilyDescription( ifaceType );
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

    /// <summary>
    /// Returns the id the inner schema gives a custom family's interface type, handed back without
    /// change.
    /// </summary>
    public FamilyFacadeId GetCustomFamilyDescriptionId(Type ifaceType)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema.GetCustomFamilyDescriptionId";
        var arguments = new StringBuilder();
        arguments.Append( $"System.Type ifaceType = {ifaceType} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetCustomFamilyDescriptionId( ifaceType );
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

    /// <summary>
    /// Runs the type-keyed lookups in reverse: takes a facade id and returns the interface type the
    /// inner schema associates with it.
    /// </summary>
    public Type GetTypeByFamilyId(FamilyFacadeId facadeId)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema.GetTypeByFamilyId";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.DataProvider.FamilyFacadeId facadeId = {facadeId} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetTypeByFamilyId( facadeId );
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

    /// <summary>
    /// Produces a RepositoryObjectId for a predefined family description; the description's
    /// ToString supplies the argument text.
    /// </summary>
    public RepositoryObjectId GetPredefinedTransientFamilyId(IPredefinedFamilyDescription familyDescription)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema.GetPredefinedTransientFamilyId";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription familyDescription = {familyDescription} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetPredefinedTransientFamilyId( familyDescription );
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

    /// <summary>
    /// Returns the facade ids the inner schema lists for baseType; the same list object goes to the
    /// logger as ReturnValue and to the caller.
    /// </summary>
    public ConstantList<FamilyFacadeId> GetFacadeIdsByBaseType(Type baseType)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema.GetFacadeIdsByBaseType";
        var arguments = new StringBuilder();
        arguments.Append( $"System.Type baseType = {baseType} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetFacadeIdsByBaseType( baseType );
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

    /// <summary>
    /// As a property getter, the logged name uses the get_ prefix and no arguments are appended.
    /// </summary>
    public ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions
    {
        get
        {
            string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema.get_PredefinedFamilyDescriptions";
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
                throw;
            }
        }
    }
}
