/*
 * Wraps the storage of IFC model info entries and logs every load, save and delete around the
 * wrapped call. Each method logs entry at Debug level, times the inner call with a stopwatch and
 * logs the elapsed milliseconds on return. An exception is logged at Warning level and then
 * rethrown unchanged. Unlike the other proxies, these calls are synchronous, so the timing covers
 * the whole operation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForIfcModelInfoEntriesStorage : IIfcModelInfoEntriesStorage {
    private readonly IIfcModelInfoEntriesStorage _inner;
    private readonly ILogger _logger;

    internal CallLoggerForIfcModelInfoEntriesStorage(IIfcModelInfoEntriesStorage __value, ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _inner = __value;
    }

    /// <summary>
    /// Logs an empty argument list since the method takes no parameters.
    /// </summary>
    public ReadOnlyList<IfcModelInfoEntry> LoadEntriesFromFile() {
        const string methodName = "Eldeza.CadProjectDemo.Commands.Ifc.IfcModelInfoEntriesStorage.LoadEntriesFromFile";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();

        try {
            var entries = _inner.LoadEntriesFromFile();
            stopwatch.Stop();
            // A fixed text stands in for the returned list in the log, so the entries themselves
            // are never written out.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, "RefLike type without ToString() method", stopwatch.ElapsedMilliseconds);
            return entries;
        }
        catch (Exception exception) {
            // Failures here are logged at Warning level, not Error; the exception still propagates
            // to the caller.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Entries are logged through their string form before the inner save runs.
    /// </summary>
    public void SaveEntriesToFile(IEnumerable<IfcModelInfoEntry> entries) {
        const string methodName = "Eldeza.CadProjectDemo.Commands.Ifc.IfcModelInfoEntriesStorage.SaveEntriesToFile";
        var arguments = new StringBuilder();
        arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.CadProjectDemo.Commands.Ifc.IfcModelInfoEntry> entries = {entries} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();

        try {
            _inner.SaveEntriesToFile(entries);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The elapsed time is logged only when the inner delete returns normally.
    /// </summary>
    public void DeleteFile() {
        const string methodName = "Eldeza.CadProjectDemo.Commands.Ifc.IfcModelInfoEntriesStorage.DeleteFile";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();

        try {
            _inner.DeleteFile();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
