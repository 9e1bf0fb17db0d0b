using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Guard;

namespace Eldeza.Functional;

/// <summary>
/// The outcome of an operation that can fail: a value of <typeparamref name="T"/> on success, or the
/// message telling the user why it failed.
/// </summary>
public readonly struct Fallible<T>
{
    private readonly T _value;
    private readonly string? _errorMessage;

    private Fallible(T value, string? errorMessage)
    {
        _value = value;
        _errorMessage = errorMessage;
    }

    public static Fallible<T> Success(T value) => new(value, null);

    public static Fallible<T> Failure(string errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(errorMessage);
        return new Fallible<T>(default!, errorMessage);
    }

    /// <summary>
    /// Gives the value of a success, or the error message of a failure.
    /// </summary>
    public bool TryGetValue([MaybeNullWhen(false)] out T value, [NotNullWhen(false)] out string? errorMessage)
    {
        value = _value;
        errorMessage = _errorMessage;
        return errorMessage is null;
    }
}
