#region using

using Eldeza.Editor.Basic.Events.Product;using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.Base.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Guard;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Product;

#pragma warning disable CS1591

/// <summary>
///     Represents the base class for handlers which handle product commands
///     which require rollback on command execution error.
/// </summary>
/// <typeparam name="TOutput">Output type.</typeparam>
/// <typeparam name="TCommand">Command type.</typeparam>
public abstract class
    ConcurrentRollbackOnFailureProductCommandHandler<TOutput, TCommand> :
    ConcurrentRollbackOnFailureCommandHandler<TOutput, TCommand>
    where TCommand : ProductCommand, IRepositoryCommand<IFallibleCommandOutput<TOutput>>
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="ConcurrentRollbackOnFailureProductCommandHandler{TOutput,TCommand}"/> class.
    /// </summary>
    /// <param name="concurrentRepository">Concurrent repository.</param>
    /// <param name="transactionInfo">Transaction info.</param>
    /// <exception cref="ArgumentNullException">
    ///     Throws if <paramref name="concurrentRepository"/> is <see langword="null"/>.
    /// </exception>
    protected ConcurrentRollbackOnFailureProductCommandHandler(
        IConcurrentRepository concurrentRepository,
        TransactionInfo transactionInfo)
        : base(concurrentRepository, transactionInfo)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);
    }

    /// <summary>
    ///     Executes the command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="writeAccess">The repository write access.</param>
    /// <param name="output">
    ///     When this method returns <see langword="true"/>, contains command output;
    ///     When this method returns <see langword="false"/>, contains <see langword="default"/>.
    /// </param>
    /// <param name="errorMessages">
    ///     When this method returns <see langword="true"/>, contains <see langword="null"/>;
    ///     When this method returns <see langword="false"/>, contains error messages.
    /// </param>
    /// <returns>
    ///     Returns <see langword="true"/> if operation was performed successfully,
    ///     otherwise <see langword="false"/>.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///     Throws if <paramref name="command"/>
    ///     or <paramref name="writeAccess"/> is <see langword="null"/>.
    /// </exception>
    protected sealed override bool TryExecute(
        TCommand command,
        RepositoryWriteAccess writeAccess,
        [MaybeNullWhen(false)] out TOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        if (!writeAccess.TryGetProduct(command.ProductId, out var product))
        {
            output = default;
            errorMessages = new[] { Strings.CannotAccessProduct };
            return false;
        }

        return TryExecute(product, command, writeAccess, out output, out errorMessages);
    }

    /// <summary>
    ///     Executes the command.
    /// </summary>
    /// <param name="product">The product.</param>
    /// <param name="command">The command.</param>
    /// <param name="writeAccess">The repository write access.</param>
    /// <param name="output">
    ///     When this method returns <see langword="true"/>, contains command output;
    ///     When this method returns <see langword="false"/>, contains <see langword="default"/>.
    /// </param>
    /// <param name="errorMessages">
    ///     When this method returns <see langword="true"/>, contains <see langword="null"/>;
    ///     When this method returns <see langword="false"/>, contains error messages.
    /// </param>
    /// <returns>
    ///     Returns <see langword="true"/> if operation was performed successfully,
    ///     otherwise <see langword="false"/>.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    ///     Throws if <paramref name="product"/>, <paramref name="command"/>
    ///     or <paramref name="writeAccess"/> is <see langword="null"/>.
    /// </exception>
    protected abstract bool TryExecute(
        IProduct product,
        TCommand command,
        RepositoryWriteAccess writeAccess,
        [MaybeNullWhen(false)] out TOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages);
}

#pragma warning restore CS1591
