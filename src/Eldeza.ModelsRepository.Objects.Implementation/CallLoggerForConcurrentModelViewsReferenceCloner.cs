/*
 * Logging proxy for a cloner that must implement both the non-generic reference cloner interface
 * and its IReadOnlyProductView form. The constructor takes one object and casts it to each
 * interface, and CloneObject forwards to the non-generic view of it. Around that call the proxy
 * logs the arguments at Debug, times the call, and logs the result and elapsed milliseconds at
 * Debug. On an exception it logs a Warning and rethrows.
 */
using Eldeza.Cloning.Data;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard.ParameterCheck;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.Objects.Implementation;

/// <summary><see cref="IConcurrentDataPropertyReferenceCloner{TReadOnlyReference}"/> interceptor that uses a logger to log method calls.<br/>
/// Dependency: <see cref="ILogger"/></summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentModelViewsReferenceCloner : IConcurrentDataPropertyReferenceCloner<IReadOnlyProductView>, IConcurrentDataPropertyReferenceCloner
{
    /// <summary>
    /// Non-generic view of the wrapped cloner; CloneObject calls go through this field.
    /// </summary>
    private readonly IConcurrentDataPropertyReferenceCloner __item0;

    /// <summary>
    /// The same wrapped object, cast to the generic interface for IReadOnlyProductView.
    /// </summary>
    private readonly IConcurrentDataPropertyReferenceCloner<IReadOnlyProductView> __item1;

    private readonly ILogger _logger;

    internal CallLoggerForConcurrentModelViewsReferenceCloner(
        object __value,
        ILogger logger)
    {
        // The null check must come before the casts. Casting null succeeds and would leave both
        // fields null, whereas here a null value fails at construction.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        // These explicit casts throw InvalidCastException if the object does not implement both
        // interfaces, so the wrapped instance must satisfy both contracts this proxy declares.
        __item0 = (IConcurrentDataPropertyReferenceCloner)__value;
        __item1 = (IConcurrentDataPropertyReferenceCloner<IReadOnlyProductView>)__value;
    }

    public IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        const string MethodName = "Eldeza.ModelsRepository.Objects.Implementation.ConcurrentModelViewsReferenceCloner.CloneObject";

        // Each argument is written as its type name, its name and its ToString text. A null
        // argument shows as empty text.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationOwner = {destinationOwner} ");
        arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
        arguments.Append($"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
        arguments.Append($"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

        // Timing starts after the entry log is written, so argument formatting and logging are
        // excluded from the reported time.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = __item0.CloneObject(destinationOwner, sourceObject, cloningSession, cloningParameters);

            stopwatch.Stop();

            // ElapsedMilliseconds is a whole number, so a call shorter than one millisecond is
            // reported as 0 ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // The Warning carries the exception object, and the bare throw keeps its original
            // stack trace for callers.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);

            throw;
        }
    }
}
