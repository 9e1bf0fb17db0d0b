/*
 * Wraps an IMergeSessionIdGenerator so that each Generate call logs an entry line, is forwarded to
 * the wrapped generator, and then logs the returned id with the elapsed whole milliseconds. A
 * failure is logged as a Warning and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.Collaboration.Merge.Data;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForMergeSessionIdGenerator : IMergeSessionIdGenerator
{
    private readonly IMergeSessionIdGenerator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForMergeSessionIdGenerator(IMergeSessionIdGenerator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;
        this.__item0 = __value;
    }

    public MergeSessionId Generate()
    {
        // Generate takes no arguments, so the Arguments slot is always empty; the logged name is
        // this literal, not the proxy's class name.
        string memberName = "Eldeza.Collaboration.Merge.MergeSessionIdGenerator.Generate";
        StringBuilder stringBuilder = new StringBuilder();
        this._logger.Debug("{MethodName} is called {Arguments}", (object) memberName, (object) stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            MergeSessionId mergeSessionId = this.__item0.Generate();
            stopwatch.Stop();
            // Every id is written to the debug log as it is returned, so the log records each id
            // handed out through this proxy.
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", (object) memberName, (object) mergeSessionId, (object) stopwatch.ElapsedMilliseconds);
            return mergeSessionId;
        }
        catch (Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", (object) memberName, (object) ex);
            throw;
        }
    }
}
