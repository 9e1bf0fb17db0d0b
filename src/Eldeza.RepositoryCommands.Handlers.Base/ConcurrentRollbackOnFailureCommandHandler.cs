using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Handlers.Base;

/// <summary>
/// Base of the handlers that execute their command in one repository transaction and roll the
/// transaction back when the command fails; the answer then carries the command's error messages.
/// </summary>
/// <typeparam name="TOutput">The command's output when it succeeds.</typeparam>
/// <typeparam name="TCommand">The command handled.</typeparam>
public abstract class ConcurrentRollbackOnFailureCommandHandler<TOutput, TCommand>
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<TOutput>, TCommand>
    where TCommand : IRepositoryCommand<IFallibleCommandOutput<TOutput>>
{
    private readonly IConcurrentRepository _repository;
    private readonly TransactionInfo _transactionInfo;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConcurrentRollbackOnFailureCommandHandler{TOutput,TCommand}"/> class.
    /// </summary>
    /// <param name="repository">The repository the transactions run on.</param>
    /// <param name="transactionInfo">The description of the transaction.</param>
    protected ConcurrentRollbackOnFailureCommandHandler(IConcurrentRepository repository, TransactionInfo transactionInfo)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
        _transactionInfo = transactionInfo;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConcurrentRollbackOnFailureCommandHandler{TOutput,TCommand}"/> class
    /// whose transactions run in the default mode.
    /// </summary>
    /// <param name="repository">The repository the transactions run on.</param>
    /// <param name="transactionDescription">The description of the transaction.</param>
    protected ConcurrentRollbackOnFailureCommandHandler(IConcurrentRepository repository, TransactionDescription transactionDescription)
        : this(repository, new TransactionInfo(transactionDescription, TransactionMode.Default))
    {
    }

    /// <inheritdoc />
    public bool TryHandle(TCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<TOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        TOutput? commandOutput = default;
        IReadOnlyList<string>? errorMessages = null;
        var succeeded = false;
        var executed = _repository.TryExecuteTransaction(
            writeAccess =>
            {
                succeeded = TryExecute(input, writeAccess, out commandOutput, out errorMessages);
                if (!succeeded)
                {
                    writeAccess.Rollback();
                }
            },
            _transactionInfo);

        // A rolled back command still answers, with its errors; a transaction that did not run does not. A command that
        // succeeded may answer messages too (warnings).
        output = succeeded
            ? new FallibleCommandOutput<TOutput>(true, commandOutput, errorMessages ?? Array.Empty<string>())
            : new FallibleCommandOutput<TOutput>(false, default, errorMessages ?? Array.Empty<string>());
        return executed || errorMessages is not null;
    }

    /// <summary>
    /// Executes the command in the transaction.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="writeAccess">The transaction's write access.</param>
    /// <param name="output">The command's output when it succeeded.</param>
    /// <param name="errorMessages">The errors when it failed: the transaction is then rolled back.</param>
    /// <returns>True when the command succeeded.</returns>
    protected abstract bool TryExecute(
        TCommand command,
        RepositoryWriteAccess writeAccess,
        [MaybeNullWhen(false)] out TOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages);
}
