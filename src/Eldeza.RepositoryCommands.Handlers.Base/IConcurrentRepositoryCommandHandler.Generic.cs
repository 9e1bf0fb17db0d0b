using System.Diagnostics.CodeAnalysis;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Handlers.Base;

/// <summary>
/// Handles the repository commands of type <typeparamref name="TCommand"/>, answering with an
/// output of type <typeparamref name="TOutput"/>.
/// </summary>
public interface IConcurrentRepositoryCommandHandler<TOutput, TCommand> : IConcurrentRepositoryCommandHandler
    where TCommand : IRepositoryCommand<TOutput>
{
    /// <summary>
    /// False when the handler declined the command or it was canceled; the output is then not set.
    /// </summary>
    bool TryHandle(TCommand input, [MaybeNullWhen(false)] out TOutput output);
}
