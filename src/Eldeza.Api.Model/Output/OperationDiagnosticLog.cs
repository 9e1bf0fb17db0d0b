/*
 * Collects operation output entries in order and turns them into an OperationResult. The Report
 * overloads append entries, defaulting to Info and wrapping plain strings in a TextOutputPayload,
 * while AddRange appends existing entries as given. ToOperationResult and ToFaultedResult take a
 * snapshot of the list and derive the result state from the exception, if any, and from the entry
 * levels. Entries recorded before a failure therefore travel with the result.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.Api.Model.Output;

public sealed class OperationDiagnosticLog : IReadOnlyList<OperationOutputEntry>
{
    /// <summary>
    /// The only storage. The indexer, Count, Errors, enumeration and GetOperationResultState read
    /// it, and Report and AddRange append to it.
    /// </summary>
    private readonly List<OperationOutputEntry> _entries;

    public OperationDiagnosticLog() => _entries = new List<OperationOutputEntry>();

    public OperationDiagnosticLog(IEnumerable<OperationOutputEntry> entries)
    {
        Guard.ThrowIf.Argument.IsNull(entries);

        // Copies the given entries, so later changes to the source sequence don't reach this log.
        _entries = new List<OperationOutputEntry>(entries);
    }

    public int Count => _entries.Count;

    public OperationOutputEntry this[int index] => _entries[index];

    /// <summary>
    /// Evaluated lazily over the live list, so it includes entries reported after the property was
    /// read.
    /// </summary>
    public IEnumerable<OperationOutputEntry> Errors => _entries.Where(d => d.Level == OutputLevel.Error);

    //--------------------------------------------------------------------

    public void Report(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        // Plain messages default to Info, which never affects the result state.
        Report(message, OutputLevel.Info);
    }

    public void Report(string message, OutputLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        _entries.Add(new OperationOutputEntry(level, new TextOutputPayload(message)));
    }

    //-------

    public void Report(OutputPayload payload)
    {
        Guard.ThrowIf.Argument.IsNull(payload);
        Report(payload, OutputLevel.Info);
    }

    public void Report(OutputPayload payload, OutputLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(payload);
        _entries.Add(new OperationOutputEntry(level, payload));
    }

    //--------------------------------------------------------------------

    public void AddRange(IEnumerable<OperationOutputEntry> entries)
    {
        Guard.ThrowIf.Argument.IsNull(entries);
        // Entries are appended as given and keep their own levels; no payload wrapping happens
        // here.
        _entries.AddRange(entries);
    }

    public OperationResult<T> ToOperationResult<T>(T value) => ToOperationResult(value, null);

    public OperationResult<T> ToOperationResult<T>(T value, Exception? exception)
    {
        var state = GetOperationResultState(exception);
        // ToArray takes a snapshot of the entries, so reports made after this call don't change
        // the returned result.
        return new OperationResult<T>(state, value, _entries.ToArray(), exception);
    }

    public OperationResult<Unit> ToOperationResult() => ToOperationResult(Unit.Value, null);

    // Structured fault report whose recorded entries survive a thrown exception
    public OperationResult<Unit> ToFaultedResult(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        // Passing the exception makes the state Faulted whatever the recorded entry levels are.
        return ToOperationResult(Unit.Value, exception);
    }

    //--------------------------------------------------------------------

    public IEnumerator<OperationOutputEntry> GetEnumerator() => _entries.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();


    //--------------------------------------------------------------------

    private OperationResultState GetOperationResultState(Exception? exception)
    {
        // An exception outranks every entry, so a log holding only Info entries still yields
        // Faulted when one is supplied.
        if (exception != null) { return OperationResultState.Faulted; }

        var hasWarnings = false;
        foreach (var entry in _entries)
        {
            switch (entry.Level)
            {
                case OutputLevel.Warning:   hasWarnings = true;   break;
                // The first Error ends the scan, so warnings before or after it don't matter.
                // Warning, Error, Info gives Failed; Info, Warning gives SuccessWithWarnings; an
                // empty log gives Success.
                case OutputLevel.Error:     return OperationResultState.Failed;
            }
        }

        return hasWarnings ? OperationResultState.SuccessWithWarnings : OperationResultState.Success;
    }
}
