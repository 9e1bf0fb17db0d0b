/*
 * Wraps another IConcurrentSpecificOperationDependenciesProvider and forwards every member to it
 * unchanged, adding logging around each call. Before the call it writes a Debug entry with the
 * argument. After the call it writes a Debug entry with the result and the elapsed milliseconds.
 * If the call throws, it writes a Warning carrying the exception and rethrows it. The logged
 * method names refer to ConcurrentSetValueOperationDependenciesProvider rather than this class, so
 * the entries read as calls on that type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

/// <summary>
/// The debugger steps over these forwarding methods rather than into them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSetValueOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
{
    private readonly IConcurrentSpecificOperationDependenciesProvider __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required; a null for either throws before any field is set.
    /// </summary>
    internal CallLoggerForConcurrentSetValueOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// The interpolated string formats the operation through its ToString, and the text is passed
    /// separately from the template so that the logger fills the named placeholders.
    /// </summary>
    public IEnumerable<RepositoryObjectId> ProvideUsedObjects(Operation operation)
    {
        // A fixed string, not taken from reflection, so it stays as written whatever this class or
        // method is called.
        const string MethodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetValueOperationDependenciesProvider.ProvideUsedObjects";
        var Arguments = new StringBuilder();
        Arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation {nameof(operation)} = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
        var ReturnValue = default(IEnumerable<RepositoryObjectId>);
        // Started after the entry log, so the measured time covers only the forwarded call.
        var TimeQuantification = Stopwatch.StartNew();
        try
        {
            // If the result is a lazily evaluated sequence, the time covers only producing it, not
            // enumerating it; the result is returned as is.
            ReturnValue = __item0.ProvideUsedObjects(operation);
            TimeQuantification.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, TimeQuantification.ElapsedMilliseconds);;
            return ReturnValue;
        }
        catch(Exception Exception)
        {
            // No elapsed time is logged on failure. In message-template logging, the @ prefix asks
            // for the exception's structure instead of its text.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);;
            // Rethrows the same exception with its original stack trace.
            throw;
        }
    }
    /// <summary>
    /// Same pattern as ProvideUsedObjects, forwarding to ProvideModifiedObjects.
    /// </summary>
    public IEnumerable<RepositoryObjectId> ProvideModifiedObjects(Operation operation)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetValueOperationDependenciesProvider.ProvideModifiedObjects";
        var Arguments = new StringBuilder();
        Arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation {nameof(operation)} = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
        var ReturnValue = default(IEnumerable<RepositoryObjectId>);
        var TimeQuantification = Stopwatch.StartNew();
        try
        {
            ReturnValue = __item0.ProvideModifiedObjects(operation);
            TimeQuantification.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, TimeQuantification.ElapsedMilliseconds);;
            return ReturnValue;
        }
        catch(Exception Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);;
            throw;
        }
    }
    /// <summary>
    /// Returns model ids rather than object ids; logging and timing match the members above.
    /// </summary>
    public IEnumerable<ModelId> ProvideUsedModels(Operation operation)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetValueOperationDependenciesProvider.ProvideUsedModels";
        var Arguments = new StringBuilder();
        Arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation {nameof(operation)} = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
        var ReturnValue = default(IEnumerable<ModelId>);
        var TimeQuantification = Stopwatch.StartNew();
        try
        {
            ReturnValue = __item0.ProvideUsedModels(operation);
            TimeQuantification.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, TimeQuantification.ElapsedMilliseconds);;
            return ReturnValue;
        }
        catch(Exception Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);;
            throw;
        }
    }
    /// <summary>
    /// Same pattern, forwarding to ProvideModifiedModels.
    /// </summary>
    public IEnumerable<ModelId> ProvideModifiedModels(Operation operation)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetValueOperationDependenciesProvider.ProvideModifiedModels";
        var Arguments = new StringBuilder();
        Arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation {nameof(operation)} = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
        var ReturnValue = default(IEnumerable<ModelId>);
        var TimeQuantification = Stopwatch.StartNew();
        try
        {
            ReturnValue = __item0.ProvideModifiedModels(operation);
            TimeQuantification.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, TimeQuantification.ElapsedMilliseconds);;
            return ReturnValue;
        }
        catch(Exception Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);;
            throw;
        }
    }
    /// <summary>
    /// Same pattern, returning field ids.
    /// </summary>
    public IEnumerable<InstanceFieldId> ProvideModifiedFields(Operation operation)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetValueOperationDependenciesProvider.ProvideModifiedFields";
        var Arguments = new StringBuilder();
        Arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation {nameof(operation)} = {operation} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
        var ReturnValue = default(IEnumerable<InstanceFieldId>);
        var TimeQuantification = Stopwatch.StartNew();
        try
        {
            ReturnValue = __item0.ProvideModifiedFields(operation);
            TimeQuantification.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, TimeQuantification.ElapsedMilliseconds);;
            return ReturnValue;
        }
        catch(Exception Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);;
            throw;
        }
    }
    /// <summary>
    /// Property getters are wrapped too; with no parameters, the Arguments text stays empty.
    /// </summary>
    public Type OperationType
    {
        get
        {
            const string MethodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetValueOperationDependenciesProvider.get_OperationType";
            var Arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var ReturnValue = default(Type);
            var TimeQuantification = Stopwatch.StartNew();
            try
            {
                // Forwarded on every read; nothing is cached here.
                ReturnValue = __item0.OperationType;
                TimeQuantification.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, TimeQuantification.ElapsedMilliseconds);;
                return ReturnValue;
            }
            catch(Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);;
                throw;
            }
        }
    }
}
