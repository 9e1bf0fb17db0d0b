/*
 * Handles a ReplaceGraphicSymbolsCommand by opening one write transaction on the concurrent
 * repository and, inside it, pointing every listed graphic symbol family at the same new symbol
 * path. ReplaceGraphicSymbol resolves each FamilyId as a predefined family and skips any id it
 * cannot resolve, so one missing symbol does not stop the rest. The boolean from TryHandle is the
 * value returned by the transaction call, and the output is always default.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// A command handler for replacing a graphic symbol.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentReplaceGraphicSymbolsCommandHandler
    : IConcurrentRepositoryCommandHandler<EmptyOutput, ReplaceGraphicSymbolsCommand>
{
    /// <summary>
    /// Runs all replacements of a command as one write transaction; set once in the constructor and
    /// never null afterwards.
    /// </summary>
    private readonly IConcurrentRepository _concurrentRepository;

    /// <summary>
    /// Initializes a new instance of
    /// the <see cref="ConcurrentReplaceGraphicSymbolsCommandHandler"/> class.
    /// </summary>
    /// <param name="concurrentRepository">The concurrent repository.</param>
    public ConcurrentReplaceGraphicSymbolsCommandHandler(
        IConcurrentRepository concurrentRepository)
    {
        // Rejects a null repository here, so TryHandle never has to check it.
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);

        _concurrentRepository = concurrentRepository;
    }

    /// <inheritdoc />
    public bool TryHandle(
        ReplaceGraphicSymbolsCommand input,
        [MaybeNullWhen(false)]
        out EmptyOutput output)
    {
        // A null command throws rather than returning false.
        Guard.ThrowIf.Argument.IsNull(input);

        // All symbols are written in a single transaction call under one description, and its
        // result is passed straight back as the handler's result.
        bool result = _concurrentRepository.TryExecuteTransaction(
            writeTransaction =>
            {
                // An empty list still runs the transaction, but it makes no changes.
                foreach (var graphicSymbol in input.GraphicSymbolsToReplace)
                {
                    ReplaceGraphicSymbol(
                        writeTransaction,
                        graphicSymbol,
                        input.NewGraphicSymbolPath);
                }
            },
            TransactionDescription.EditingGraphicObject);

        // Assigned after the transaction on both outcomes, because EmptyOutput carries no data.
        output = default;
        return result;
    }

    /// <summary>
    /// Changes only the GraphicSymbol property of one family, viewed as IElementGraphicSymbol,
    /// through the open write access.
    /// </summary>
    private static void ReplaceGraphicSymbol(
        RepositoryWriteAccess access,
        FamilyId symbol,
        GraphicSymbolPath newGraphicSymbolPath)
    {
        // An id that does not resolve to a predefined family is skipped silently.
        if (!access.TryGetPredefinedFamily(
                symbol,
                out IPredefinedFamily? graphicSymbol))
        {
            return;
        }

        // The value returned by the fluent setter is discarded, because only the write made
        // through the transaction access matters.
        _ = graphicSymbol
            .AsEditable<IElementGraphicSymbol>()
            .SetProperty(f => f.GraphicSymbol, newGraphicSymbolPath);
    }
}
