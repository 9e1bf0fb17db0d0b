/*
 * Gives a plain List of entries the same Report overloads as OperationDiagnosticLog. It also turns
 * any read-only entry list into an OperationResult by copying the list into a new log and
 * delegating to it, so result states follow the same rules. ToDisplayString renders one entry as
 * text with a level prefix, and ToStringOutput renders a whole sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;

namespace Eldeza.Api.Model.Output;

public static class OperationDiagnosticLogExtensions
{
    public static void Report(this List<OperationOutputEntry> diagnostics, string message)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        Guard.ThrowIf.Argument.IsNull(message);
        // The message form defaults to Info, matching the log's own Report.
        Report(diagnostics, message, OutputLevel.Info);
    }

    public static void Report(this List<OperationOutputEntry> diagnostics, string message, OutputLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        Guard.ThrowIf.Argument.IsNull(message);
        // The text is wrapped in a TextOutputPayload before it is stored.
        diagnostics.Add(new OperationOutputEntry(level, new TextOutputPayload(message)));
    }

    public static void Report(this List<OperationOutputEntry> diagnostics, OutputPayload payload)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        Guard.ThrowIf.Argument.IsNull(payload);
        Report(diagnostics, payload, OutputLevel.Info);
    }

    public static void Report(this List<OperationOutputEntry> diagnostics, OutputPayload payload, OutputLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        Guard.ThrowIf.Argument.IsNull(payload);
        diagnostics.Add(new OperationOutputEntry(level, payload));
    }

    // Wraps a snapshot of the live log (e.g. a mutable List<OperationOutputEntry>) into a structured result
    public static OperationResult<T> ToOperationResult<T>(this IReadOnlyList<OperationOutputEntry> diagnostics, T value)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        // The list is copied into a new log and then copied again into the result's array, so
        // later additions to the source list don't reach the result.
        return new OperationDiagnosticLog(diagnostics).ToOperationResult(value);
    }

    public static OperationResult<T> ToOperationResult<T>(this IReadOnlyList<OperationOutputEntry> diagnostics, T value, Exception? exception)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        return new OperationDiagnosticLog(diagnostics).ToOperationResult(value, exception);
    }

    // Unit-valued convenience: a parameterless operation that reports everything through its log
    public static OperationResult<Unit> ToOperationResult(this IReadOnlyList<OperationOutputEntry> diagnostics)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        // Uses Unit.Value as the value; the state still comes from the entry levels.
        return new OperationDiagnosticLog(diagnostics).ToOperationResult();
    }

    // Structured fault report whose recorded entries survive a thrown exception
    public static OperationResult<Unit> ToFaultedResult(this IReadOnlyList<OperationOutputEntry> diagnostics, Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        // The exception forces Faulted even when the entries hold no errors.
        return new OperationDiagnosticLog(diagnostics).ToFaultedResult(exception);
    }

    //--------------------------------------------------------------------

    [Localizable(false)]
    public static string ToDisplayString(this OperationOutputEntry entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);

        switch (entry.Level)
        {
            // Info entries are shown bare, with no level prefix.
            case OutputLevel.Info:      return              entry.Message;
            case OutputLevel.Warning:   return "warning: " + entry.Message;
            case OutputLevel.Error:     return "error: "   + entry.Message;
            // Any level other than the three handled throws, which also stops ToStringOutput for
            // the whole sequence.
            default:                    throw new ArgumentOutOfRangeException();
        }
    }

    public static IReadOnlyList<string> ToStringOutput(this IEnumerable<OperationOutputEntry> diagnostics)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        // ToList runs the formatting at once and returns a fixed list rather than a lazy query.
        return diagnostics.Select(ToDisplayString).ToList();
    }
}
