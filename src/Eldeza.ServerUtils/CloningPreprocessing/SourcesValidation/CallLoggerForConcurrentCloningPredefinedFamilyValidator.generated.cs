/*
 * Adds logging to an inner IConcurrentCloneSourceValidator without changing its behaviour. Both of
 * its members, CanClone and the SourceDataTypeId getter, follow the same pattern. Each writes a
 * Debug entry on entry, times the forwarded call with a Stopwatch, and writes a second Debug entry
 * with the result and milliseconds. It then returns the inner value as is. If the inner member
 * throws, a Warning carrying the exception is written and the exception propagates.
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
/// DebuggerStepThrough lets the debugger pass over these forwarding members instead of stopping in
/// them.
/// </summary>
[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCloningPredefinedFamilyValidator : IConcurrentCloneSourceValidator
{
    /// <summary>
    /// The wrapped validator; both public members read from it, and it is never replaced after
    /// construction.
    /// </summary>
    private readonly IConcurrentCloneSourceValidator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Guard checks both dependencies against null before either field is assigned.
    /// </summary>
    internal CallLoggerForConcurrentCloningPredefinedFamilyValidator(IConcurrentCloneSourceValidator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Boolean CanClone(global::Eldeza.ModelsRepository.Products.IReadOnlyProduct destinationProduct, global::Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewCloningContext, global::Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject cloneSource, global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection, global::Eldeza.ServerUtils.CloningPreprocessing.ICloneableObjectChecker cloneableObjectChecker, out String errorDescription)
    {
        // The name logged is ConcurrentCloningPredefinedFamilyValidator.CanClone, not this
        // wrapper's type, so log searches should use that name.
        const String MethodName = "Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation.ConcurrentCloningPredefinedFamilyValidator.CanClone";

        // The text is built before the Debug call whatever the log level. Each part is the
        // parameter's type, its name and the argument's ToString value.
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct destinationProduct = {destinationProduct} ");
        arguments.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewCloningContext = {viewCloningContext} ");
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject cloneSource = {cloneSource} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
        arguments.Append($"Eldeza.ServerUtils.CloningPreprocessing.ICloneableObjectChecker cloneableObjectChecker = {cloneableObjectChecker} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        Stopwatch stopwatch = Stopwatch.StartNew();            
        try
        {
            // Example: if the inner validator returns false with an error text, the Debug entry
            // shows False and the elapsed time. The caller still receives both false and that text
            // through errorDescription.
            var result = __item0.CanClone(destinationProduct, viewCloningContext, cloneSource, connection, cloneableObjectChecker, out errorDescription);

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {   
            // A failed call logs no elapsed time; throw without an operand rethrows the caught
            // exception with its stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }

	public global::Eldeza.ModelsRepository.DataProvider.DataTypeId SourceDataTypeId
	{
	    get
        {
            // The getter is logged under its accessor name, with the get_ prefix, so it can be
            // told apart from CanClone in the log.
            const String MethodName = "Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation.ConcurrentCloningPredefinedFamilyValidator.get_SourceDataTypeId";

            // Nothing is appended because a getter takes no arguments, so the entry shows only the
            // method name.
            StringBuilder arguments = new StringBuilder();
            
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();            
            try
            {
            // Read from the inner validator on every access; this wrapper keeps no copy of the
            // value.
            var result = __item0.SourceDataTypeId;

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);

            return result;
            }
            catch (Exception exception)
            {   
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }
    }
}
