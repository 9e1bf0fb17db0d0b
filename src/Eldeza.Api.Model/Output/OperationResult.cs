using Eldeza.Api.Model.Output;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Model.Output;

/// <summary>
/// The result of an operation: its state, value, diagnostics and, for Faulted, the exception.
/// </summary>
public sealed class OperationResult<T>
{
    public OperationResult(OperationResultState resultState, T value, IReadOnlyList<OperationOutputEntry>? diagnostics, Exception? exception)
    {
        ResultState = resultState;
        Value       = value;
        // A null diagnostics list is stored as an empty array, so Diagnostics is never null.
        Diagnostics = diagnostics ?? Array.Empty<OperationOutputEntry>();
        Exception   = exception;
    }


    public OperationResultState ResultState { get; }

    public T Value { get; }

    public IReadOnlyList<OperationOutputEntry> Diagnostics { get; }

    // The exception that caused a Faulted result; null otherwise
    public Exception? Exception { get; }

    // Convenience projection of ResultState: success or success-with-warnings
    public bool Succeeded => ResultState is OperationResultState.Success or OperationResultState.SuccessWithWarnings;

    // Only the error-level entries of the diagnostics
    public IEnumerable<OperationOutputEntry> Errors => Diagnostics.Where(e => e.Level == OutputLevel.Error);

    //--------------------------------------------------------------------

    public static OperationResult<T> Success(T value)
    {
        return new OperationResult<T>(OperationResultState.Success, value, null, null);
    }

    public static OperationResult<T> Success(T value, IReadOnlyList<OperationOutputEntry> diagnostics)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        // The state comes from warnings only; Error entries in the list still give a success
        // state.
        var hasWarnings = diagnostics.Any(entry => entry.Level == OutputLevel.Warning);
        return new OperationResult<T>(hasWarnings ? OperationResultState.SuccessWithWarnings : OperationResultState.Success,
                                      value,
                                      diagnostics,
                                      null);
    }

    public static OperationResult<T> Failure(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message);

        var diagnostics = new OperationOutputEntry[] { new(OutputLevel.Error, message) };
        // A failed result holds default(T), so Value is null or zero for every failure.
        return new OperationResult<T>(OperationResultState.Failed, default!, diagnostics, null);
    }

    public static OperationResult<T> Failure(IReadOnlyList<OperationOutputEntry> diagnostics)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);
        return new OperationResult<T>(OperationResultState.Failed, default!, diagnostics, null);
    }

    public static OperationResult<T> Faulted(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        // The exception message is also recorded as an error entry, so display output shows the
        // cause without the exception.
        var diagnostics = new OperationOutputEntry[] { new(OutputLevel.Error, exception.Message) };
        return new OperationResult<T>(OperationResultState.Faulted, default!, diagnostics, exception);
    }

    //--------------------------------------------------------------------

    // Succeeded plus a materialised value; the value is null-checked because nullable references are not enforced.
    public bool TryGetValue([NotNullWhen(true)] out T? value)
    {
        // A success whose value is null returns false, just like a failure.
        if (Succeeded && Value is not null)
        {
            value = Value;
            return true;
        }

        value = default;
        return false;
    }

    // The value of a successful result, or a descriptive throw carrying the diagnostics for a failed one.
    [Localizable(false)]
    public T ValueOrThrow()
    {
        if (!Succeeded)
        {
            // The original exception, if any, becomes the inner exception, and the diagnostics are
            // listed in the message.
            throw new InvalidOperationException($"Operation failed ({ResultState}).{Environment.NewLine}{FormatDiagnostics()}", Exception);
        }

        if (Value is null)
        {
            throw new InvalidOperationException($"Operation succeeded ({ResultState}) but produced no value.");
        }

        return Value;
    }

    // Same state/diagnostics/exception with a different value; useful for stages that remap the value
    public OperationResult<TNew> To<TNew>(TNew data)
    {
        // The state is copied as it is, so remapping a failed result keeps it failed whatever the
        // new data is.
        return new OperationResult<TNew>(ResultState, data, Diagnostics, Exception);
    }

    // One entry per line; entries use the "error: "/"warning: " display prefixes.
    private string FormatDiagnostics() => string.Join(Environment.NewLine, Diagnostics.ToStringOutput());
}
