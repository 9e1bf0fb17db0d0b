/*
 * Logs calls into a provider of project-related executing commands. Each call writes an entry at
 * Debug level, forwards to the target, and logs the returned value with the elapsed milliseconds.
 * Exceptions are logged at Warning level and rethrown. Unlike the other logging wrappers here, the
 * constructor takes the target already typed, so there is no cast that could fail.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.Container;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class
    CallLoggerForConcurrentExecutingProjectRelatedLockingCommandsProvider : IConcurrentExecutingProjectRelatedLockingCommandsProvider
{
    private readonly IConcurrentExecutingProjectRelatedLockingCommandsProvider _commandsProvider;

    private readonly ILogger _logger;

    internal CallLoggerForConcurrentExecutingProjectRelatedLockingCommandsProvider(
        IConcurrentExecutingProjectRelatedLockingCommandsProvider target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _commandsProvider = target;
    }

    public IEnumerable<CadDatabaseId> GetDocumentsDatabasesIdsWithExecutingCommand()
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.ConcurrentExecutingProjectRelatedLockingCommandsProvider.GetDocumentsDatabasesIdsWithExecutingCommand";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // With ConcurrentExecutingProjectRelatedLockingCommandsProvider as the target, this
            // returns a deferred sequence. The timing covers only building that sequence, not
            // reading it. An exception raised while the caller enumerates it occurs after this
            // method has returned, so it is not logged here.
            var result = _commandsProvider.GetDocumentsDatabasesIdsWithExecutingCommand();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public bool IsAnyCommandRunning()
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.ConcurrentExecutingProjectRelatedLockingCommandsProvider.IsAnyCommandRunning";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // To answer, the target has to enumerate the commands. The timed span therefore
            // includes that work, which stops at the first project-related command found.
            bool result = _commandsProvider.IsAnyCommandRunning();
            stopwatch.Stop();
            // The bool result is logged as True or False.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
