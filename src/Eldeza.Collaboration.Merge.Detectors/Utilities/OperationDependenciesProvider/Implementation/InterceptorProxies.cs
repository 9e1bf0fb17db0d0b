/*
 * Wraps three operation dependency providers in logging decorators. Each decorator forwards every
 * call unchanged to the provider it wraps and records that call. Every member follows one
 * sequence: build a fixed method name and an argument text, log the call at debug level, start a
 * stopwatch, call the same member on the wrapped provider, then log the result with the elapsed
 * milliseconds and return it. If the wrapped call throws, the exception is logged as a warning and
 * rethrown, so callers get the same results and failures as they would without the wrapper. The
 * three classes differ only in the method names they log, and they share no state with each other
 * or across calls.
 */
using System.Text;
using Prisarix.Common;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper's own code, so stepping into a
/// member goes on into the wrapped provider's code and skips the logging steps.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass()]
internal sealed class CallLoggerForConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
{
    /// <summary>
    /// This is the provider every member forwards to. It is set once in the constructor and never
    /// replaced, so a wrapper decorates the same instance for its whole life.
    /// </summary>
    private readonly IConcurrentSpecificOperationDependenciesProvider __item0;
    /// <summary>
    /// This logger receives the call, result and failure entries for every member of this wrapper.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Takes the provider to decorate and the logger to write to. These two references are the
    /// wrapper's only state.
    /// </summary>
    internal CallLoggerForConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        // Both arguments are checked before either field is assigned, so a failing check leaves no
        // partly built wrapper behind.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// Returns exactly the sequence object the wrapped provider returns. The wrapper neither
    /// copies, filters nor enumerates it.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> ProvideUsedObjects(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        // The logged name is a fixed string, not one read from the wrapped instance's runtime
        // type. The entry therefore names the same method whichever provider was passed to the
        // constructor.
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider.ProvideUsedObjects";
        var arguments = new StringBuilder();
        // Interpolating the operation calls its ToString here, before the debug call is made, so
        // this text is built on every call. A null operation is written as empty text after the
        // equals sign.
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the call entry is logged, so the measured time covers the
        // wrapped call but not the building or writing of the first entry.
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // If the provider returns a lazily produced sequence, its items are produced only when
            // the caller enumerates it. That happens after the timer has stopped and outside this
            // try block, so neither the elapsed time nor the warning path covers that work.
            var returnValue = __item0.ProvideUsedObjects(operation);
            stopwatch.Stop();
            // The sequence object itself is handed to the logger as the result value. How it
            // appears in the entry depends on the logger, not on this code.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            // Only the failure path logs at warning level. The stopwatch is left running here, so
            // no elapsed time is recorded for a failed call.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception object with its original stack trace, so
            // callers' error handling sees what the wrapped provider threw.
            throw;
        }
    }
    /// <summary>
    /// Applies the same forward-and-log sequence to the modified objects. The operation passes to
    /// the wrapped provider unchanged.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> ProvideModifiedObjects(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider.ProvideModifiedObjects";
        var arguments = new StringBuilder();
        // The argument text keeps a trailing space. For an operation whose ToString gives "X", the
        // entry reads the full type name, then " operation = X ".
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideModifiedObjects(operation);
            // The timer is stopped before the result entry is written, so the time spent logging
            // is not part of the reported milliseconds.
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number, so a call that finishes in 0.4 ms is logged
            // as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Returns the model ids the wrapped provider reports as used. The result is neither added to
    /// nor reduced here.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ModelId> ProvideUsedModels(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider.ProvideUsedModels";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Each call creates its own stopwatch, so calls made concurrently on one wrapper do not
        // share timing state.
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideUsedModels(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the request for modified models. Logging, timing and rethrow behave exactly as in
    /// the used-models member above.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ModelId> ProvideModifiedModels(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider.ProvideModifiedModels";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Any exception thrown by this call, including one from the wrapped provider's own
            // argument checks, reaches the catch below and is logged before it propagates.
            var returnValue = __item0.ProvideModifiedModels(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Returns the instance field ids from the wrapped provider. This is the only member whose
    /// element type is a field id rather than an object or model id.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.InstanceFieldId> ProvideModifiedFields(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider.ProvideModifiedFields";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideModifiedFields(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// The property getter is wrapped the same way as the methods. Its logged name uses the get_
    /// prefix that C# gives to a property's getter method.
    /// </summary>
    public System.Type OperationType
    {
        get
        {
            var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider.get_OperationType";
            // The getter takes no parameters, so the builder stays empty and the call entry logs
            // empty argument text.
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The type is read from the wrapped provider on every access and nothing is
                // cached, so each read writes its own pair of debug entries.
                var returnValue = __item0.OperationType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}

/// <summary>
/// A decorator with the same structure as the class above, placed around a different provider. Only
/// the method names in its log entries differ.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass()]
internal sealed class CallLoggerForConcurrentSetInstanceValueOpenedOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
{
    /// <summary>
    /// Holds the wrapped provider that receives every forwarded call. It is never reassigned after
    /// construction.
    /// </summary>
    private readonly IConcurrentSpecificOperationDependenciesProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Takes the provider and the logger in the same order as the other wrappers, so they can be
    /// built interchangeably.
    /// </summary>
    internal CallLoggerForConcurrentSetInstanceValueOpenedOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// Forwards the used-objects request and returns the wrapped provider's sequence without
    /// changes.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> ProvideUsedObjects(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOpenedOperationDependenciesProvider.ProvideUsedObjects";
        var arguments = new StringBuilder();
        // The operation's text is captured at call time. If the operation is changed later, the
        // entry still shows how it looked when the call began.
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideUsedObjects(operation);
            stopwatch.Stop();
            // The result entry is written only when the wrapped call returns normally. A thrown
            // exception skips it and goes to the warning entry instead.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the modified-objects request. As in every member, the operation argument is passed
    /// through untouched.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> ProvideModifiedObjects(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOpenedOperationDependenciesProvider.ProvideModifiedObjects";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The wrapper adds nothing around the returned value, so the caller gets the same
            // sequence object as the provider produced.
            var returnValue = __item0.ProvideModifiedObjects(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the used-models request, logging the call, its result and its duration.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ModelId> ProvideUsedModels(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOpenedOperationDependenciesProvider.ProvideUsedModels";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // A null result from the provider is logged and returned as is. The wrapper does not
            // substitute an empty sequence.
            var returnValue = __item0.ProvideUsedModels(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the modified-models request with the same logging sequence as the other members.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ModelId> ProvideModifiedModels(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOpenedOperationDependenciesProvider.ProvideModifiedModels";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideModifiedModels(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the modified-fields request and returns the field ids unchanged.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.InstanceFieldId> ProvideModifiedFields(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOpenedOperationDependenciesProvider.ProvideModifiedFields";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideModifiedFields(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            // The exception object is passed whole to the logger rather than only its message, so
            // the entry can include its type and stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Reports the operation type of the wrapped provider, so code that selects providers by this
    /// property sees the wrapped provider's value through the wrapper.
    /// </summary>
    public System.Type OperationType
    {
        get
        {
            var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOpenedOperationDependenciesProvider.get_OperationType";
            // The argument builder is empty because a getter takes no arguments.
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // A failure while reading the property is logged as a warning and rethrown, just
                // as for the methods.
                var returnValue = __item0.OperationType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}

/// <summary>
/// The third decorator has the same shape. It differs from the other two only in the names written
/// to the log.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass()]
internal sealed class CallLoggerForConcurrentSetInstanceValueOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
{
    /// <summary>
    /// The wrapped provider is fixed for the wrapper's lifetime. Replacing it means building a new
    /// wrapper.
    /// </summary>
    private readonly IConcurrentSpecificOperationDependenciesProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// A logging decorator needs both references to be present. The constructor stores no other
    /// state.
    /// </summary>
    internal CallLoggerForConcurrentSetInstanceValueOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// Forwards the used-objects request and hands back exactly what the wrapped provider returned.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> ProvideUsedObjects(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOperationDependenciesProvider.ProvideUsedObjects";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts only after the argument text has been built and logged, so the ToString
        // cost of the operation is excluded from the reported time.
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideUsedObjects(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the modified-objects request under the same log, time and rethrow sequence.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> ProvideModifiedObjects(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOperationDependenciesProvider.ProvideModifiedObjects";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideModifiedObjects(operation);
            stopwatch.Stop();
            // The elapsed value is read after Stop, so it no longer changes while the entry is
            // being written.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the used-models request, and the wrapped provider's sequence comes back unchanged.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ModelId> ProvideUsedModels(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOperationDependenciesProvider.ProvideUsedModels";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideUsedModels(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the modified-models request. Failures reach the caller as the same exception after
    /// being logged.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ModelId> ProvideModifiedModels(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOperationDependenciesProvider.ProvideModifiedModels";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ProvideModifiedModels(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the modified-fields request and returns the field id sequence from the wrapped
    /// provider.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.InstanceFieldId> ProvideModifiedFields(Eldeza.Collaboration.Core.Operations.Operation operation)
    {
        var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOperationDependenciesProvider.ProvideModifiedFields";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Items of a lazily produced sequence are computed only when the caller enumerates it.
            // Exceptions raised during that enumeration surface in the caller, not in this catch.
            var returnValue = __item0.ProvideModifiedFields(operation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Exposes the wrapped provider's operation type, logging every read.
    /// </summary>
    public System.Type OperationType
    {
        get
        {
            var methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetInstanceValueOperationDependenciesProvider.get_OperationType";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Every access reaches the wrapped provider, so two reads mean two calls and four
                // debug entries.
                var returnValue = __item0.OperationType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                // The warning entry keeps the fixed getter name, so failures can be matched to the
                // call entry written just before them.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
