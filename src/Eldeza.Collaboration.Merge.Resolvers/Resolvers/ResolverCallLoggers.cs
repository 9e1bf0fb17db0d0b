/*
 * Wraps merge-conflict resolvers in logging decorators. Each sealed class takes one object that
 * must implement both the generic and the non-generic resolver interface for a single resolution
 * data type, and passes each Resolve call on to it unchanged. Around that call it writes a debug
 * entry naming the wrapped resolver and its two arguments, and times the call with a stopwatch. On
 * success it writes a second debug entry with the elapsed milliseconds; on failure it writes a
 * warning with the exception and rethrows it. Each instance holds only its inner resolver and
 * logger, both set once in the constructor, and the second namespace declares a non-generic
 * adapter contract that takes the base resolution data type and reports which concrete data type
 * it handles.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers
{

/// <summary>
/// Представляем RemoveProductFamilyResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForRemoveProductFamilyResolver: IMergeConflictResolver<RemoveProductFamilyResolutionData>, IMergeConflictResolver
{
    /// <summary>
    /// Holds the same object as _resolver, seen through the non-generic interface. The cast that
    /// fills it in the constructor is what requires the wrapped object to implement both
    /// interfaces.
    /// </summary>
    private readonly IMergeConflictResolver _baseResolver;
    /// <summary>
    /// The typed view through which Resolve calls are passed on. It is readonly, so the wrapped
    /// resolver cannot be swapped after construction.
    /// </summary>
    private readonly IMergeConflictResolver<RemoveProductFamilyResolutionData> _resolver;
    /// <summary>
    /// Receives the entry, exit and failure records for this wrapper. It is supplied by whoever
    /// builds the decorator.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Takes the resolver as object, so the type check happens at run time through the two casts
    /// below rather than at compile time.
    /// </summary>
    internal CallLoggerForRemoveProductFamilyResolver(object resolver, ILogger logger)
    {
        // Both arguments are checked before any cast. Without this check, a null resolver would
        // pass an explicit reference cast unchanged and would fail only on the first Resolve call.
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // An explicit interface cast throws InvalidCastException when the object lacks that
        // interface. An object that implements only the generic interface therefore fails here, at
        // construction, rather than at first use.
        _baseResolver = (IMergeConflictResolver)resolver;
        // Ties the wrapper to RemoveProductFamilyResolutionData. Passing in a resolver for another
        // data type fails here with InvalidCastException.
        _resolver = (IMergeConflictResolver<RemoveProductFamilyResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveProductFamilyResolutionData resolutionData)
    {
        // Names the wrapped RemoveProductFamilyResolver rather than this wrapper, so log entries
        // read as if they came from the inner resolver. The name is a literal, so renaming that
        // class does not update it.
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.RemoveProductFamilyResolver.Resolve";
        // The argument text is built on every call, even when debug output is off, because the
        // string is formed before the logger receives it.
        var arguments = new StringBuilder();
        // Interpolation calls ToString on the argument, and a null argument leaves nothing after
        // the equals sign. Each part ends in a space, so the finished text has a trailing space.
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.RemoveProductFamilyResolutionData resolutionData = {resolutionData} ");
        // Written before the stopwatch starts, so formatting and writing this entry are not part
        // of the reported time.
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        // StartNew creates and starts the watch in one step. It measures only what follows inside
        // the try block.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Passes both arguments on untouched; the wrapper adds no checks of its own on
            // repositoryAccess or resolutionData.
            _resolver.Resolve(repositoryAccess, resolutionData);
            // The watch is stopped only on the success path, so the failure path records no
            // elapsed time.
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number that truncates. A call lasting 2.7 ms is
            // logged as 2, and a call under one millisecond as 0.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            // Any exception type is caught here, including those thrown by the inner resolver's
            // own callees. It is logged at warning level and passed to the logger as an object
            // rather than as text.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see what they would have seen without the wrapper.
            throw;
        }
    }
}

/// <summary>
/// Представляем RemoveReferenceFromCollectionResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForRemoveReferenceFromCollectionResolver: IMergeConflictResolver<RemoveReferenceFromCollectionResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    /// <summary>
    /// The typed view of the wrapped resolver for RemoveReferenceFromCollectionResolutionData.
    /// Resolve below forwards every call through it.
    /// </summary>
    private readonly IMergeConflictResolver<RemoveReferenceFromCollectionResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForRemoveReferenceFromCollectionResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // Fails with InvalidCastException when the object does not resolve
        // RemoveReferenceFromCollectionResolutionData, even if it passed the non-generic cast on
        // the line above.
        _resolver = (IMergeConflictResolver<RemoveReferenceFromCollectionResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveReferenceFromCollectionResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.RemoveReferenceFromCollectionResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.RemoveReferenceFromCollectionResolutionData resolutionData = {resolutionData} ");
        // With both arguments appended, the entry has the form "…IMergeRepositoryWriteAccess
        // repositoryAccess = X …RemoveReferenceFromCollectionResolutionData resolutionData = Y ",
        // where X and Y are the arguments' ToString results.
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // Rethrows after logging, so the decorator never swallows a failure or turns it into a
            // normal return.
            throw;
        }
    }
}

/// <summary>
/// Представляем RemoveReferenceIdFromDictionaryResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForRemoveReferenceIdFromDictionaryResolver: IMergeConflictResolver<RemoveReferenceIdFromDictionaryResolutionData>, IMergeConflictResolver
{
    /// <summary>
    /// A non-generic view of the same wrapped object that _resolver refers to.
    /// </summary>
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<RemoveReferenceIdFromDictionaryResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForRemoveReferenceIdFromDictionaryResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        _resolver = (IMergeConflictResolver<RemoveReferenceIdFromDictionaryResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveReferenceIdFromDictionaryResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.RemoveReferenceIdFromDictionaryResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.RemoveReferenceIdFromDictionaryResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        // Started after the entry log, so the measured time covers
        // RemoveReferenceIdFromDictionaryResolver.Resolve alone.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            // Reached only when the inner call returns normally. If the inner call throws, control
            // jumps to the catch block and this entry is not written.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            // Uses the same method-name constant as the entry log, so the entry and the failure
            // can be matched in the log.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

/// <summary>
/// Представляем RemoveSameProductFamiliesExceptOneResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForRemoveSameProductFamiliesExceptOneResolver: IMergeConflictResolver<RemoveSameProductFamiliesExceptOneResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<RemoveSameProductFamiliesExceptOneResolutionData> _resolver;
    /// <summary>
    /// Used by all three log calls in Resolve; the wrapper writes nowhere else.
    /// </summary>
    private readonly ILogger _logger;

    internal CallLoggerForRemoveSameProductFamiliesExceptOneResolver(object resolver, ILogger logger)
    {
        // Both checks run before any field is assigned, so a rejected argument leaves no partly
        // set-up wrapper behind.
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // Ties this wrapper to RemoveSameProductFamiliesExceptOneResolutionData; construction
        // fails if the object resolves a different data type.
        _resolver = (IMergeConflictResolver<RemoveSameProductFamiliesExceptOneResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveSameProductFamiliesExceptOneResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.RemoveSameProductFamiliesExceptOneResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.RemoveSameProductFamiliesExceptOneResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Runs on the caller's thread with the caller's repositoryAccess. Whatever the inner
            // resolver writes through it is not inspected here.
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            // The exit entry carries the elapsed time as a number; for example, a call lasting
            // 15.4 ms is logged as 15.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

/// <summary>
/// Представляем RemoveSameViewFamiliesExceptOneResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForRemoveSameViewFamiliesExceptOneResolver: IMergeConflictResolver<RemoveSameViewFamiliesExceptOneResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<RemoveSameViewFamiliesExceptOneResolutionData> _resolver;
    /// <summary>
    /// Supplied by the caller; the wrapper only calls it and never replaces it.
    /// </summary>
    private readonly ILogger _logger;

    internal CallLoggerForRemoveSameViewFamiliesExceptOneResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // The typed cast uses RemoveSameViewFamiliesExceptOneResolutionData, so this wrapper
        // accepts only resolvers for that data type.
        _resolver = (IMergeConflictResolver<RemoveSameViewFamiliesExceptOneResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveSameViewFamiliesExceptOneResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.RemoveSameViewFamiliesExceptOneResolver.Resolve";
        var arguments = new StringBuilder();
        // Writes the full type name of each parameter before its value. The entry still identifies
        // the argument types when ToString returns little.
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.RemoveSameViewFamiliesExceptOneResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            // This logger call sits inside the try block. If it throws, the catch below logs that
            // exception as a resolver failure and rethrows it.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // The rethrown exception keeps its original type, so callers that catch specific
            // exception types still match.
            throw;
        }
    }
}

/// <summary>
/// Представляем RemoveViewFamilyResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForRemoveViewFamilyResolver: IMergeConflictResolver<RemoveViewFamilyResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    /// <summary>
    /// Declared through the generic interface, so the compiler checks the forwarded call against
    /// RemoveViewFamilyResolutionData.
    /// </summary>
    private readonly IMergeConflictResolver<RemoveViewFamilyResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForRemoveViewFamilyResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        _resolver = (IMergeConflictResolver<RemoveViewFamilyResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveViewFamilyResolutionData resolutionData)
    {
        // Logged under RemoveViewFamilyResolver.Resolve; the wrapper's own class name never
        // appears in these entries.
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.RemoveViewFamilyResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.RemoveViewFamilyResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        // A new stopwatch is created for each call, so overlapping calls on the same wrapper are
        // timed separately.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            // Written after the watch is stopped, so the time spent writing this entry is not
            // included in the logged value.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

/// <summary>
/// Представляем RestoreProductResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForRestoreProductResolver: IMergeConflictResolver<RestoreProductResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<RestoreProductResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForRestoreProductResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // Requires the object to resolve RestoreProductResolutionData; a resolver for another data
        // type is rejected here with InvalidCastException.
        _resolver = (IMergeConflictResolver<RestoreProductResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RestoreProductResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.RestoreProductResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        // Uses whatever ToString of resolutionData returns. Whatever the data type prints is what
        // appears in the debug entry.
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.RestoreProductResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The inner call returns nothing, so the exit entry can report only the duration, not
            // a result.
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            // Every exception type is logged at the same warning level, whatever its cause.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

/// <summary>
/// Представляем SetInstanceValueOpenedResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForSetInstanceValueOpenedResolver: IMergeConflictResolver<SetInstanceValueOpenedResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<SetInstanceValueOpenedResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForSetInstanceValueOpenedResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // Ties the wrapper to SetInstanceValueOpenedResolutionData. Together with the cast above,
        // this requires both interfaces on the one object.
        _resolver = (IMergeConflictResolver<SetInstanceValueOpenedResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetInstanceValueOpenedResolutionData resolutionData)
    {
        // Differs from the constant used for SetInstanceValueResolver below, so entries from those
        // two resolvers stay apart in the log.
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.SetInstanceValueOpenedResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.SetInstanceValueOpenedResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        // The elapsed time includes everything the inner resolver does through repositoryAccess
        // during the call.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

/// <summary>
/// Представляем SetInstanceValueResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForSetInstanceValueResolver: IMergeConflictResolver<SetInstanceValueResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<SetInstanceValueResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForSetInstanceValueResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // Binds this wrapper to SetInstanceValueResolutionData; a resolver for
        // SetInstanceValueOpenedResolutionData fails this cast.
        _resolver = (IMergeConflictResolver<SetInstanceValueResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetInstanceValueResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.SetInstanceValueResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.SetInstanceValueResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        // Started immediately before the try block, so the only time measured is the inner call
        // and the stop.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // Rethrows so the merge caller decides how to handle the failure; this wrapper only
            // records it.
            throw;
        }
    }
}

/// <summary>
/// Представляем SetReferenceIdResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForSetReferenceIdResolver: IMergeConflictResolver<SetReferenceIdResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<SetReferenceIdResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForSetReferenceIdResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // Binds this wrapper to SetReferenceIdResolutionData, separate from the dictionary variant
        // that follows.
        _resolver = (IMergeConflictResolver<SetReferenceIdResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetReferenceIdResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.SetReferenceIdResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.SetReferenceIdResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The only place the wrapped SetReferenceIdResolver is invoked. Each Resolve call on
            // the wrapper makes exactly one inner call.
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            // The warning entry holds the exception but no elapsed time, because the watch is
            // still running when control reaches here.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

/// <summary>
/// Представляем SetReferenceIdToDictionaryResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForSetReferenceIdToDictionaryResolver: IMergeConflictResolver<SetReferenceIdToDictionaryResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<SetReferenceIdToDictionaryResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForSetReferenceIdToDictionaryResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // Binds this wrapper to SetReferenceIdToDictionaryResolutionData; a resolver for plain
        // SetReferenceIdResolutionData fails this cast.
        _resolver = (IMergeConflictResolver<SetReferenceIdToDictionaryResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetReferenceIdToDictionaryResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.SetReferenceIdToDictionaryResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        // The data argument appears second in the entry, after repositoryAccess, matching the
        // parameter order.
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.SetReferenceIdToDictionaryResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            // A call lasting under one millisecond is logged as 0 here, because the value is
            // truncated rather than rounded.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

/// <summary>
/// Представляем SetValueResolver.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForSetValueResolver: IMergeConflictResolver<SetValueResolutionData>, IMergeConflictResolver
{
    private readonly IMergeConflictResolver _baseResolver;
    private readonly IMergeConflictResolver<SetValueResolutionData> _resolver;
    private readonly ILogger _logger;

    internal CallLoggerForSetValueResolver(object resolver, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(resolver, nameof(resolver));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _baseResolver = (IMergeConflictResolver)resolver;
        // Binds this wrapper to SetValueResolutionData. Like the classes above, the same object
        // must also pass the non-generic cast.
        _resolver = (IMergeConflictResolver<SetValueResolutionData>)resolver;
    }

    /// <inheritdoc/>
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetValueResolutionData resolutionData)
    {
        const string MethodName = "Eldeza.Collaboration.Merge.Resolvers.Resolvers.SetValueResolver.Resolve";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        // The text is built per call and is discarded once the entry is written; it is not kept on
        // the instance.
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Resolutions.SetValueResolutionData resolutionData = {resolutionData} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Whatever the inner SetValueResolver does with the arguments happens here, between
            // the two debug entries.
            _resolver.Resolve(repositoryAccess, resolutionData);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // Rethrows the original exception after the warning, so a failed call produces exactly
            // one entry and one warning in the log.
            throw;
        }
    }
}

}

namespace Eldeza.Collaboration.Merge.Resolvers
{

/// <summary>
/// Представляет адаптер IMergeConflictResolver.
/// </summary>
interface IMergeConflictResolverAdapter
{
    /// <summary>
    /// Возвращает тип разрешения конфликта.
    /// </summary>
    Type ResolutionDataType { get; }
        
    /// <summary>
    /// Разрешает конфликт.
    /// </summary>
    void Resolve(IMergeRepositoryWriteAccess repositoryAccess, IMergeConflictResolutionData resolutionData);
}

}
