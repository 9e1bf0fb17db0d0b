/*
 * Wraps another IConcurrentMenuBuilder and forwards each of its three calls to it unchanged,
 * logging around each call. Every method builds a text of its arguments and logs it at Debug. It
 * then starts a stopwatch, calls the wrapped builder, and logs the return value (if any) with the
 * elapsed milliseconds. If the wrapped call throws, a Warning carrying the exception is logged and
 * the same exception is rethrown. The logger and the wrapped builder are fixed at construction and
 * shared by all calls.
 */
namespace Eldeza.CadContextMenu;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;

/// <inheritdoc />
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentMenuBuilder : IConcurrentMenuBuilder
{
    /// <summary>
    /// The wrapped builder that does the real work; every public method here delegates to it
    /// exactly once per call.
    /// </summary>
    private readonly IConcurrentMenuBuilder __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentMenuBuilder(IConcurrentMenuBuilder __value, ILogger logger)
    {
        // Both arguments are checked before any field is assigned, so a half-built proxy is never
        // left behind.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        __item0 = __value;
    }

    /// <inheritdoc cref="IConcurrentMenuBuilder.GetSupportedContextMenuCommands" />
    public IReadOnlyList<GroupedMenuCommand> GetSupportedContextMenuCommands(OpenCadObjectService openService, SelectionSet selectionSet, MenuCommandDocumentParameters parameters)
    {
        // The logged name is that of the wrapped builder, not of this proxy, so log entries read
        // as calls on the real type.
        const string __methodName = "Eldeza.CadContextMenu.ConcurrentMenuBuilder.GetSupportedContextMenuCommands";

        // Each argument is appended as "type name = value " with a trailing space. The text is
        // built on every call before the logger is reached, whatever the log level.
        var                __builder          = new StringBuilder();
        // openService is not formatted; a fixed text stands in its place, so its ToString is never
        // called here.
        __builder.Append("Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");
        __builder.Append($"Prisarix.CadInterop.Objects.Primitives.SelectionSet selectionSet = {selectionSet} ");
        __builder.Append($"Eldeza.CadContextMenu.MenuCommandDocumentParameters parameters = {parameters} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        // The stopwatch starts after the "is called" entry, so building and writing that entry are
        // not counted in the elapsed time.
        var                __stopwatch        = Stopwatch.StartNew();
        try
        {
            var ____result = __item0.GetSupportedContextMenuCommands(openService, selectionSet, parameters);
            __stopwatch.Stop();
            // ElapsedMilliseconds truncates to whole milliseconds, so a call taking 0.8 ms is
            // logged as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, ____result, __stopwatch.ElapsedMilliseconds);
            return ____result;
        }
        catch (Exception __exception)
        {
            // On failure the stopwatch is left running and no elapsed time is logged; only the
            // method name and the exception are recorded.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // A bare throw rethrows the original exception with its stack trace intact, so callers
            // see the same failure as without the proxy.
            throw;
        }
    }

    /// <inheritdoc cref="IConcurrentMenuBuilder.AddBuilders" />
    public void AddBuilders(IEnumerable<ICommandBuilder> commandBuilders)
    {
        const string __methodName = "Eldeza.CadContextMenu.ConcurrentMenuBuilder.AddBuilders";

        var                __builder          = new StringBuilder();
        // The sequence is formatted by interpolation as one object; the logging itself does not
        // enumerate it, and the same instance goes on to the wrapped builder.
        __builder.Append($"System.Collections.Generic.IEnumerable<Eldeza.CadContextMenu.ICommandBuilder> commandBuilders = {commandBuilders} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var                __stopwatch        = Stopwatch.StartNew();
        try
        {
            __item0.AddBuilders(commandBuilders);
            __stopwatch.Stop();
            // The entry has no return value because AddBuilders returns void.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <inheritdoc cref="IConcurrentMenuBuilder.RemoveBuilders" />
    public void RemoveBuilders(IEnumerable<ICommandBuilder> commandBuilders)
    {
        const string __methodName = "Eldeza.CadContextMenu.ConcurrentMenuBuilder.RemoveBuilders";

        var                __builder          = new StringBuilder();
        __builder.Append($"System.Collections.Generic.IEnumerable<Eldeza.CadContextMenu.ICommandBuilder> commandBuilders = {commandBuilders} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var                __stopwatch        = Stopwatch.StartNew();
        try
        {
            __item0.RemoveBuilders(commandBuilders);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
}
