/*
 * Wraps an object that implements IMergeSessionManager and IDisposable, logging each call's entry,
 * result and elapsed whole milliseconds, and rethrowing failures after a Warning. The same
 * instance is held under both interfaces: Dispose forwards through __item0, and session control
 * goes through __item1. StartNewSession and EndSession pass straight through, and HasActiveSession
 * is read from the wrapped manager on each get. The proxy therefore adds no session state of its
 * own and no checks on the order of calls.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForMergeSessionManager : IMergeSessionManager, IDisposable
{
    /// <summary>
    /// Both fields hold the one object given to the constructor and differ only in the interface
    /// used to reach it.
    /// </summary>
    private readonly IDisposable __item0;
    private readonly IMergeSessionManager __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// A value missing either interface fails at the casts below with InvalidCastException; the
    /// null guard runs first because casting null would succeed silently.
    /// </summary>
    internal CallLoggerForMergeSessionManager(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;
        this.__item0 = (IDisposable) __value;
        this.__item1 = (IMergeSessionManager) __value;
    }

    public void Dispose()
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSessionManager.Dispose";
        StringBuilder stringBuilder = new StringBuilder();
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // Disposal is forwarded on every call, so a repeated Dispose reaches the wrapped
            // object again, and that object decides what happens.
            this.__item0.Dispose();
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public void StartNewSession(MergeSessionConfiguration sessionConfiguration)
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSessionManager.StartNewSession";
        StringBuilder stringBuilder = new StringBuilder();
        // The configuration is rendered through its ToString(), while the type name before it is
        // fixed text inside the string.
        stringBuilder.Append($"Eldeza.Collaboration.Merge.MergeSessionConfiguration sessionConfiguration = {(object) sessionConfiguration} ");
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The proxy does not check whether a session is already active; any exception the
            // wrapped manager throws here is logged and rethrown unchanged.
            this.__item1.StartNewSession(sessionConfiguration);
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public void EndSession()
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSessionManager.EndSession";
        StringBuilder stringBuilder = new StringBuilder();
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // Ending with no active session is likewise left entirely to the wrapped manager.
            this.__item1.EndSession();
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public bool HasActiveSession
    {
        get
        {
            string memberName = "Eldeza.Collaboration.Merge.MergeSessionManager.get_HasActiveSession";
            StringBuilder stringBuilder = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The value is read from the wrapped manager on each get, so it reflects
                // StartNewSession and EndSession calls made through this proxy or directly.
                bool hasActiveSession = this.__item1.HasActiveSession;
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) hasActiveSession, (object) stopwatch.ElapsedMilliseconds);
                return hasActiveSession;
            }
            catch (Exception ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
                throw;
            }
        }
    }

    public IMergeSession Session
    {
        get
        {
            string memberName = "Eldeza.Collaboration.Merge.MergeSessionManager.get_Session";
            StringBuilder stringBuilder = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The IMergeSession is returned as the wrapped manager gave it and is not wrapped
                // in CallLoggerForMergeSession here, so calls on it are not logged by this proxy.
                IMergeSession session = this.__item1.Session;
                stopwatch.Stop();
                // Every read of Session adds a debug line with the session object, so frequent
                // reads grow the log accordingly.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) session, (object) stopwatch.ElapsedMilliseconds);
                return session;
            }
            catch (Exception ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
                throw;
            }
        }
    }
}
