using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Handlers.Base;

/// <summary>
/// Base of the handlers that answer their command from one read connection of the repository, changing nothing; a
/// command that fails answers its error messages.
/// </summary>
/// <typeparam name="TOutput">The command's output when it succeeds.</typeparam>
/// <typeparam name="TCommand">The command handled.</typeparam>
public abstract class ConcurrentFallibleReadCommandHandler<TOutput, TCommand>
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<TOutput>, TCommand>
    where TCommand : IRepositoryCommand<IFallibleCommandOutput<TOutput>>
{
    private readonly IConcurrentRepository _repository;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConcurrentFallibleReadCommandHandler{TOutput,TCommand}"/> class.
    /// </summary>
    /// <param name="repository">The repository read.</param>
    protected ConcurrentFallibleReadCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    /// <inheritdoc />
    public bool TryHandle(TCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<TOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        using var readConnection = _repository.ReadConnection();
        output = TryExecute(input, readConnection, out var commandOutput, out var errorMessages)
            ? new FallibleCommandOutput<TOutput>(true, commandOutput, Array.Empty<string>())
            : new FallibleCommandOutput<TOutput>(false, default, errorMessages ?? Array.Empty<string>());
        return true;
    }

    /// <summary>
    /// Executes the command on the read connection.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="readAccess">The repository's read access.</param>
    /// <param name="output">The command's output when it succeeded.</param>
    /// <param name="errorMessages">The errors when it failed.</param>
    /// <returns>True when the command succeeded.</returns>
    protected abstract bool TryExecute(
        TCommand command,
        IRepositoryReadAccess readAccess,
        [MaybeNullWhen(false)] out TOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages);
}
