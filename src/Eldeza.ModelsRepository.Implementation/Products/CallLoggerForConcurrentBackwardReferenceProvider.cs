/*
 * Logs every call made through an IConcurrentBackwardReferenceProvider while leaving its behaviour
 * unchanged. Each of the six methods follows the same steps. It formats its arguments into one
 * string and logs it at debug level. It starts a stopwatch and forwards the same arguments to the
 * wrapped provider. On return it logs the result and elapsed milliseconds, then hands the result
 * back untouched. If the wrapped call throws, the exception is logged as a warning and rethrown,
 * so callers see exactly what the wrapped provider produced. The only state is the two readonly
 * references set once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.Products;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper bodies, so stepping into a call
/// goes on into the wrapped provider's code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class
    CallLoggerForConcurrentBackwardReferenceProvider : IConcurrentBackwardReferenceProvider
{
    /// <summary>
    /// Target of every forwarded call; the wrapper never alters the arguments it passes on or the
    /// results it returns.
    /// </summary>
    private readonly IConcurrentBackwardReferenceProvider _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Both references are checked for null before either field is assigned, so a constructed
    /// wrapper always has a target and a logger to use.
    /// </summary>
    internal CallLoggerForConcurrentBackwardReferenceProvider(IConcurrentBackwardReferenceProvider decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _decorated = decorated;
    }

    public IEnumerable<IReadOnlyProductInstance> GetTopLevelBackwardReferences(IReadOnlyProduct product,
        IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy)
    {
        // The logged name is that of the wrapped implementation class rather than this wrapper, so
        // log entries read as if the implementation logged itself; the literal has to be kept in
        // step by hand if that class or method is renamed.
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.GetTopLevelBackwardReferences";
        StringBuilder arguments = new StringBuilder();
        // Each argument goes through its ToString via interpolation, so a null argument shows as
        // an empty value, and every piece ends with a space, leaving a trailing space in the final
        // string.
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.ObjectAccessStrategy accessStrategy = {accessStrategy} ");
        // The argument string is built before this call, so the formatting cost is paid even when
        // debug output is switched off.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Started after the entry log, so the logged time covers only the forwarded call and not
        // the argument formatting.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The timing and the catch cover only the call that returns the sequence; if the
            // sequence is produced lazily, work done and exceptions raised while the caller later
            // enumerates it are neither timed nor logged here.
            IEnumerable<IReadOnlyProductInstance> result =
                _decorated.GetTopLevelBackwardReferences(product, readAccess, accessStrategy);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On failure only the method name and exception are logged, with no elapsed time; the
            // bare throw rethrows the same exception object with its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The productInstanceIds sequence is logged through the sequence object's own ToString, so the
    /// entry log shows that object's text rather than the individual ids.
    /// </summary>
    public IReadOnlyCollection<ProductInstanceId> GetInstanceIdsInAllContexts(
        IEnumerable<ProductInstanceId> productInstanceIds, IRepositoryReadAccess readAccess,
        ObjectAccessStrategy accessStrategy)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.GetInstanceIdsInAllContexts";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> productInstanceIds = {productInstanceIds} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.ObjectAccessStrategy accessStrategy = {accessStrategy} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The collection from the wrapped provider is returned as the same reference, so a
            // caller sees any later change the provider makes to it.
            IReadOnlyCollection<ProductInstanceId> result =
                _decorated.GetInstanceIdsInAllContexts(productInstanceIds, readAccess, accessStrategy);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Same log, time, forward and rethrow pattern as the other methods, keyed by a family id
    /// rather than a product.
    /// </summary>
    public IEnumerable<ProductInstanceId> GetTopLevelProductInstancesAffectedByFamily(FamilyId familyId,
        IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.GetTopLevelProductInstancesAffectedByFamily";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.ObjectAccessStrategy accessStrategy = {accessStrategy} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            IEnumerable<ProductInstanceId> result =
                _decorated.GetTopLevelProductInstancesAffectedByFamily(familyId, readAccess, accessStrategy);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The out product is assigned by the wrapped call and passed straight through without being
    /// logged; only family appears on entry and only the bool result on exit.
    /// </summary>
    public bool TryGetProductAffectedByFamily(IReadOnlyFamily family,
        [MaybeNullWhen(false)] out IReadOnlyProduct product)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.TryGetProductAffectedByFamily";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Families.IReadOnlyFamily family = {family} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _decorated.TryGetProductAffectedByFamily(family, out product);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// As with the product lookup, the out view comes from the wrapped call unchanged and is absent
    /// from the log, which records only family and the bool.
    /// </summary>
    public bool TryGetViewAffectedByFamily(IReadOnlyFamily family,
        [MaybeNullWhen(false)] out IReadOnlyProductView view)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.TryGetViewAffectedByFamily";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Families.IReadOnlyFamily family = {family} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _decorated.TryGetViewAffectedByFamily(family, out view);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The labels in the argument string use this method's own parameter names, access and
    /// objectAccessStrategy, which differ from the names used by the other methods.
    /// </summary>
    public IEnumerable<InstanceContextId> GetAllContextsOfProduct(IReadOnlyProduct product,
        IRepositoryReadAccess access, ObjectAccessStrategy objectAccessStrategy)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.GetAllContextsOfProduct";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess access = {access} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.ObjectAccessStrategy objectAccessStrategy = {objectAccessStrategy} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            IEnumerable<InstanceContextId> result =
                _decorated.GetAllContextsOfProduct(product, access, objectAccessStrategy);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
