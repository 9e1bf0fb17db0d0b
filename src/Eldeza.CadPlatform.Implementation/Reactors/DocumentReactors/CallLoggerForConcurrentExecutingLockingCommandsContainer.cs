/*
 * Logs calls into an object that both records executing commands and lists them. Each call writes
 * its arguments at Debug level, forwards to the target, and logs the elapsed time; for the query
 * it also logs the returned sequence. Exceptions are logged at Warning level and rethrown
 * unchanged. The target arrives as an object and is cast to both interfaces in the constructor.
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
    CallLoggerForConcurrentExecutingLockingCommandsContainer : IConcurrentExecutingDocumentCommandsReactor,
    IConcurrentExecutingDocumentLockingCommandsProvider
{
    private readonly IConcurrentExecutingDocumentCommandsReactor _commandsReactor;

    private readonly IConcurrentExecutingDocumentLockingCommandsProvider _commandsProvider;

    private readonly ILogger _logger;

    /// <summary>
    /// target must implement both IConcurrentExecutingDocumentCommandsReactor and
    /// IConcurrentExecutingDocumentLockingCommandsProvider, or a cast below throws
    /// InvalidCastException. The null checks come first because casting null would give null
    /// without any error.
    /// </summary>
    internal CallLoggerForConcurrentExecutingLockingCommandsContainer(object target, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _commandsReactor = (IConcurrentExecutingDocumentCommandsReactor)target;
        _commandsProvider = (IConcurrentExecutingDocumentLockingCommandsProvider)target;
    }

    public void Update(string commandName, CadDatabaseId databaseId)
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.ConcurrentExecutingLockingCommandsContainer.Update";
        var arguments = new StringBuilder();
        arguments.Append($"string commandName = {commandName} ");
        arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // A commandName starting with '#' is passed through untouched. With
            // ConcurrentExecutingLockingCommandsContainer as the target, that prefix turns the
            // call into a decrement.
            _commandsReactor.Update(commandName, databaseId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public IEnumerable<ExecutingCommand> GetExecutingCommandsWithRelatedDocument()
    {
        const string methodName =
            "Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors.ConcurrentExecutingLockingCommandsContainer.GetExecutingCommandsWithRelatedDocument";
        // The method has no parameters, so the logged argument text is empty.
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _commandsProvider.GetExecutingCommandsWithRelatedDocument();
            stopwatch.Stop();
            // The sequence object itself is logged, so the output depends on how the logger
            // formats an IEnumerable. With ConcurrentExecutingLockingCommandsContainer as the
            // target, that object is the dictionary's key collection.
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
