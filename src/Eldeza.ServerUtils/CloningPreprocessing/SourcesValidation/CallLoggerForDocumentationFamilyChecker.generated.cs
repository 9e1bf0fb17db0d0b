/*
 * Wraps another IFamilyCloningValidator so that each CanCloneFamily call leaves a trace in the log
 * while its outcome stays the same. The arguments are rendered to text and logged at Debug level.
 * The forwarded call runs under a Stopwatch, and its boolean result and elapsed milliseconds are
 * logged before returning. A thrown exception is logged as a Warning and rethrown.
 */
namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

using global::System;
using global::Prisarix.Common.Logging;
using global::System.Diagnostics;
using global::System.Text;
using global::Prisarix.Common.Guard;
using global::Eldeza.Utils;
using global::Eldeza.ModelsRepository.Products;

/// <summary>
/// DebuggerStepThrough means stepping in the debugger passes over this wrapper's code.
/// </summary>
[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForDocumentationFamilyChecker : IFamilyCloningValidator
{
    /// <summary>
    /// The wrapped validator; it receives the same arguments, and errorDescription comes back from
    /// it directly.
    /// </summary>
    private readonly IFamilyCloningValidator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Guard checks both arguments against null before anything is stored.
    /// </summary>
    internal CallLoggerForDocumentationFamilyChecker(IFamilyCloningValidator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Boolean CanCloneFamily(global::Eldeza.ModelsRepository.Products.IReadOnlyProduct destinationProduct, global::Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewCloningContext, global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily newFamily, global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection, global::Eldeza.ServerUtils.CloningPreprocessing.ICloneableObjectChecker cloneableObjectChecker, out String errorDescription)
    {
        // The logged name refers to DocumentationFamilyChecker.CanCloneFamily, so entries appear
        // under that method and not under this wrapper.
        const String MethodName = "Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation.DocumentationFamilyChecker.CanCloneFamily";

        // Arguments are shown through ToString, and each fragment ends in a space; null values
        // render as nothing after the equals sign.
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct destinationProduct = {destinationProduct} ");
        arguments.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewCloningContext = {viewCloningContext} ");
        arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily newFamily = {newFamily} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        arguments.Append($"Eldeza.ServerUtils.CloningPreprocessing.ICloneableObjectChecker cloneableObjectChecker = {cloneableObjectChecker} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();            
        try
        {
            // Example: if the inner validator returns false and sets errorDescription, the log
            // records False and the time, but not the description text.
            var result = __item0.CanCloneFamily(destinationProduct, viewCloningContext, newFamily, connection, cloneableObjectChecker, out errorDescription);

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {   
            // No timing is logged when the call fails; the bare throw rethrows the original
            // exception with its stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}
