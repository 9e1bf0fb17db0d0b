/*
 * Wraps an object that is both an IMergeSessionLifetimeManager and IDisposable, logging each call
 * before and after forwarding it and rethrowing any failure after a Warning. The constructor takes
 * the object untyped and stores it twice, once under each interface. Dispose goes through __item0
 * and the lifetime members go through __item1, and both refer to the same instance. The proxy does
 * not check the order of BeginLifetime, EndLifetime and Dispose; whatever sequence the caller uses
 * reaches the wrapped manager as it is.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Container;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForMergeSessionLifetimeManager : IMergeSessionLifetimeManager, IDisposable
{
    /// <summary>
    /// __item0 and __item1 are the same object seen through two interfaces, and neither is replaced
    /// after construction.
    /// </summary>
    private readonly IDisposable __item0;
    private readonly IMergeSessionLifetimeManager __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// The parameter is object so that one value can supply both interfaces; the casts below throw
    /// InvalidCastException if it lacks either one, so no proxy is built for such a value.
    /// </summary>
    internal CallLoggerForMergeSessionLifetimeManager(object __value, ILogger logger)
    {
        // The null guard must come before the casts, because casting null to an interface succeeds
        // and would store null without complaint.
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;
        this.__item0 = (IDisposable) __value;
        this.__item1 = (IMergeSessionLifetimeManager) __value;
    }

    /// <summary>
    /// The proxy owns nothing itself, so disposing it only disposes the wrapped object; a second
    /// Dispose is forwarded again, and the wrapped object decides how to handle it.
    /// </summary>
    public void Dispose()
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSessionLifetimeManager.Dispose";
        StringBuilder stringBuilder = new StringBuilder();
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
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

    public void BeginLifetime()
    {
        // There are no arguments, so the entry line carries an empty Arguments text; the name
        // logged is the literal string, not this class's name.
        string memberName = "Eldeza.Collaboration.Merge.MergeSessionLifetimeManager.BeginLifetime";
        StringBuilder stringBuilder = new StringBuilder();
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item1.BeginLifetime();
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public void EndLifetime()
    {
        string memberName = "Eldeza.Collaboration.Merge.MergeSessionLifetimeManager.EndLifetime";
        StringBuilder stringBuilder = new StringBuilder();
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            this.__item1.EndLifetime();
            stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", (object) memberName, (object) stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }

    public bool HasActiveLifetime
    {
        get
        {
            string memberName = "Eldeza.Collaboration.Merge.MergeSessionLifetimeManager.get_HasActiveLifetime";
            StringBuilder stringBuilder = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The flag is read fresh from the wrapped manager on every get, and nothing is
                // cached, so BeginLifetime or EndLifetime calls between reads show up at once.
                bool activeLifetime = this.__item1.HasActiveLifetime;
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) activeLifetime, (object) stopwatch.ElapsedMilliseconds);
                return activeLifetime;
            }
            catch (Exception ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
                throw;
            }
        }
    }

    public ILifetime SessionLifetime
    {
        get
        {
            string memberName = "Eldeza.Collaboration.Merge.MergeSessionLifetimeManager.get_SessionLifetime";
            StringBuilder stringBuilder = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The ILifetime is returned exactly as the wrapped manager gave it and is not
                // wrapped, so calls made on it are not logged by this proxy.
                ILifetime sessionLifetime = this.__item1.SessionLifetime;
                stopwatch.Stop();
                // The lifetime object is handed to the logger for rendering; a null result would
                // be logged and then returned as null.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) sessionLifetime, (object) stopwatch.ElapsedMilliseconds);
                return sessionLifetime;
            }
            catch (Exception ex)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
                throw;
            }
        }
    }
}
