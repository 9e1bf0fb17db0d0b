/*
 * Wraps one object that implements both concurrent repository interfaces and IDisposable, and
 * forwards every call to it. Each call writes a Debug entry with the formatted arguments before
 * forwarding, and a Debug entry with the result and elapsed milliseconds after it. An exception is
 * logged as a Warning and rethrown unchanged, so callers see the same outcome as with the wrapped
 * object. The constructor casts its single argument to each interface once; repository members
 * call through the IConcurrentRepository or IConcurrentVCSRepository view, and Dispose calls
 * through the IDisposable view. The wrapped object's RepositoryCorrupted event is relayed with
 * this wrapper as sender.
 */
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository.Implementation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding members instead of stopping in
/// them.
/// </summary>
[InterceptorProxyClassAttribute]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentRepository : IConcurrentRepository, IConcurrentVCSRepository, IDisposable
{

    #region Implementation of interface "Eldeza.ModelsRepository.IConcurrentRepository"

    /// <summary>
    /// Backing delegate for the explicitly implemented event. It holds this wrapper's own
    /// subscribers, separate from the wrapped object's subscriber list.
    /// </summary>
    private event EventHandler Eldeza_ModelsRepository_IConcurrentRepository_RepositoryCorrupted;

    /// <summary>
    /// Implemented explicitly, so the event is reachable only through an IConcurrentRepository
    /// reference. Add and remove change only the local backing field, and they log like the other
    /// members.
    /// </summary>
    event EventHandler IConcurrentRepository.RepositoryCorrupted
    {
        add
        {
            const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.add_RepositoryCorrupted";

            // The method name and the argument text go in as separate template properties, so
            // structured sinks can filter on MethodName.
            var sb = new StringBuilder();
            sb.Append($"System.EventHandler value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

            // The elapsed time covers only the forwarded operation, not building the argument text
            // or the first log call.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                Eldeza_ModelsRepository_IConcurrentRepository_RepositoryCorrupted += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                // The @ hint asks the logger to destructure the exception. The bare throw keeps
                // the original stack trace, and the stopwatch is simply left running on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }

        }
        remove
        {
            const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.remove_RepositoryCorrupted";

            var sb = new StringBuilder();
            sb.Append($"System.EventHandler value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the delegate unchanged and does
                // not throw.
                Eldeza_ModelsRepository_IConcurrentRepository_RepositoryCorrupted -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }

        }
    }

    /// <summary>
    /// Relays a RepositoryCorrupted raised by the wrapped object to this wrapper's subscribers,
    /// passing this wrapper as sender. The null-conditional call makes it a no-op when nobody has
    /// subscribed.
    /// </summary>
    private void Eldeza_ModelsRepository_IConcurrentRepository_EventHandler_RepositoryCorrupted(object sender, EventArgs e)
    {
        Eldeza_ModelsRepository_IConcurrentRepository_RepositoryCorrupted?.Invoke(this, (EventArgs)e);
    }

    #endregion

    /// <summary>
    /// The wrapped object arrives as Object so that one instance can serve all three interfaces.
    /// After the null checks on both arguments, each cast below throws InvalidCastException if the
    /// object lacks that interface.
    /// </summary>
    internal CallLoggerForConcurrentRepository(Object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentRepository)__value;
        __item1 = (IConcurrentVCSRepository)__value;
        __item2 = (IDisposable)__value;
        // Subscribing after the fields are set routes the wrapped object's event through this
        // wrapper's relay.
        __item0.RepositoryCorrupted += Eldeza_ModelsRepository_IConcurrentRepository_EventHandler_RepositoryCorrupted;
    }

    /// <summary>
    /// Three views of the same wrapped instance. Which one a member calls through depends only on
    /// the interface that declares that member.
    /// </summary>
    private readonly IConcurrentRepository __item0;
    private readonly IConcurrentVCSRepository __item1;
    private readonly IDisposable __item2;
    private readonly ILogger _logger;

    /// <summary>
    /// enableCaching is passed through unchanged. The returned connection is handed back as is, so
    /// calls made on the connection itself are not logged here.
    /// </summary>
    public IRepositoryReadConnection ReadConnection(System.Boolean enableCaching)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.ReadConnection";

        var sb = new StringBuilder();
        sb.Append($"bool enableCaching = {enableCaching} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.ReadConnection(enableCaching);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public IRepositoryTransactionalReadConnection TransactionalConnection(System.Boolean enableCaching)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.TransactionalConnection";

        var sb = new StringBuilder();
        sb.Append($"bool enableCaching = {enableCaching} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.TransactionalConnection(enableCaching);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The Boolean from the wrapped call is both logged and returned. A false result is logged at
    /// Debug just like true; only exceptions reach the Warning path.
    /// </summary>
    public Boolean TryExecuteTransaction(System.Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.TryExecuteTransaction";

        var sb = new StringBuilder();
        sb.Append($"System.Action<Eldeza.ModelsRepository.Connection.RepositoryWriteAccess> transaction = {transaction} ");
        sb.Append($"Eldeza.ModelsRepository.DataProvider.TransactionDescriptions.TransactionInfo transactionInfo = {transactionInfo} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.TryExecuteTransaction(transaction, transactionInfo);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Uses the same method name string as the two-argument overload, so entries for both overloads
    /// carry the same name. The wrapped call assigns transactionNumber, and the return entry logs
    /// only the Boolean.
    /// </summary>
    public Boolean TryExecuteTransaction(System.Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo, out System.Int32 transactionNumber)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.TryExecuteTransaction";

        var sb = new StringBuilder();
        sb.Append($"System.Action<Eldeza.ModelsRepository.Connection.RepositoryWriteAccess> transaction = {transaction} ");
        sb.Append($"Eldeza.ModelsRepository.DataProvider.TransactionDescriptions.TransactionInfo transactionInfo = {transactionInfo} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.TryExecuteTransaction(transaction, transactionInfo, out transactionNumber);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The callback is forwarded, not invoked here. Any work it does happens inside the wrapped
    /// call and so counts toward the logged elapsed time.
    /// </summary>
    public Boolean TryExecuteUndoRedoTransaction(System.Action<AtomicUndoRedoConnection> atomicTransaction)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.TryExecuteUndoRedoTransaction";

        var sb = new StringBuilder();
        sb.Append($"System.Action<Eldeza.ModelsRepository.Connection.AtomicUndoRedoConnection> atomicTransaction = {atomicTransaction} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.TryExecuteUndoRedoTransaction(atomicTransaction);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Same shape as the other Try members: the merge callback's run time falls inside the measured
    /// span.
    /// </summary>
    public Boolean TryExecuteMergeTransaction(System.Action<MergeConnection> transaction)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.TryExecuteMergeTransaction";

        var sb = new StringBuilder();
        sb.Append($"System.Action<Eldeza.ModelsRepository.Connection.MergeConnection> transaction = {transaction} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.TryExecuteMergeTransaction(transaction);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// With no parameters the StringBuilder stays empty, so the Arguments property is logged blank.
    /// </summary>
    public IVCSReadConnection VCSReadConnection()
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.VCSReadConnection";

        var sb = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // VCS members go through the IConcurrentVCSRepository view of the same wrapped object.
            var returnValue = __item1.VCSReadConnection();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Boolean TryExecuteVCSWriteTransaction(System.Action<VCSWriteConnection> transaction, TransactionInfo transactionInfo)
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.TryExecuteVCSWriteTransaction";

        var sb = new StringBuilder();
        sb.Append($"System.Action<Eldeza.ModelsRepository.Connection.VCSWriteConnection> transaction = {transaction} ");
        sb.Append($"Eldeza.ModelsRepository.DataProvider.TransactionDescriptions.TransactionInfo transactionInfo = {transactionInfo} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item1.TryExecuteVCSWriteTransaction(transaction, transactionInfo);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards to the wrapped object's Dispose with logging. Nothing here tracks earlier calls, so
    /// what a repeated Dispose does is decided by the wrapped object.
    /// </summary>
    public void Dispose()
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentRepository.Dispose";

        var sb = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item2.Dispose();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
