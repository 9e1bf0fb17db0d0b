using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// A fallible command's answer: the output when there is one, and the errors reported.
/// </summary>
internal sealed class FallibleCommandOutput<TOutput> : IFallibleCommandOutput<TOutput>
{
    private readonly bool _succeeded;
    private readonly TOutput? _data;
    private readonly IReadOnlyList<string> _errors;

    public FallibleCommandOutput(bool succeeded, TOutput? data, IReadOnlyList<string> errors)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(errors);

        _succeeded = succeeded;
        _data = data;
        _errors = errors;
    }

    public bool TryGetData([MaybeNullWhen(false)] out TOutput data, out IReadOnlyList<string> errors)
    {
        data = _data;
        errors = _errors;

        return _succeeded;
    }
}
