using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// The answer to a fallible repository command: its output, or the errors that kept it from one.
/// </summary>
public interface IFallibleCommandOutput<TOutput>
{
    /// <summary>
    /// True with the output when the command succeeded; the errors it reports either way.
    /// </summary>
    bool TryGetData([MaybeNullWhen(false)] out TOutput data, out IReadOnlyList<string> errors);
}
