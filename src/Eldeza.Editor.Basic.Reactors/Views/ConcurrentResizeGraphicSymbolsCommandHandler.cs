/*
 * Handles a ResizeGraphicSymbolsCommand by opening one write transaction and applying the same
 * ResizeToFit flag and ResizeMode to every listed graphic symbol family. ResizeGraphicSymbol
 * resolves each FamilyId as a predefined family and skips ids that do not resolve. Both settings
 * are written through one editable view of the family. The handler returns the transaction call's
 * result and always sets the output to default.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// A command handler for changing a graphic symbol resizing settings.
/// </summary>
[InstancePerMatchingLifetimeScope(
    typeof(IProjectLifetimeTag))]
public sealed
    class ConcurrentResizeGraphicSymbolsCommandHandler
    : IConcurrentRepositoryCommandHandler<EmptyOutput, ResizeGraphicSymbolsCommand>
{
    /// <summary>
    /// Runs all resize edits of a command as one write transaction; set in the constructor and
    /// checked for null there.
    /// </summary>
    private readonly IConcurrentRepository _repository;

    /// <summary>
    /// Initializes  a new instance of the
    /// <see cref="ConcurrentResizeGraphicSymbolsCommandHandler"/> class.
    /// </summary>
    /// <param name="repository">The repository.</param>
    public ConcurrentResizeGraphicSymbolsCommandHandler(
        IConcurrentRepository repository)
    {
        // Guards the only dependency, so later calls can use it without checks.
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    /// <inheritdoc />
    public bool TryHandle(
        ResizeGraphicSymbolsCommand input,
        [MaybeNullWhen(false)]
        out EmptyOutput output)
    {
        // A null command throws instead of producing false.
        Guard.ThrowIf.Argument.IsNull(input);

        // The output is set before the transaction, because its value does not depend on the
        // outcome.
        output = default;

        // Every symbol shares one transaction and one description, and its boolean is returned
        // unchanged.
        return _repository.TryExecuteTransaction(
            access =>
            {
                // With an empty list, the transaction runs without changes.
                foreach (var graphicSymbolId in
                    input.GraphicSymbolsToResize)
                {
                    ResizeGraphicSymbol(
                        access,
                        graphicSymbolId,
                        input.ResizeToFit,
                        input.ResizeMode);
                }
            },
            TransactionDescription.EditingGraphicObject);
    }

    /// <summary>
    /// Writes both resize settings of one family, viewed as IElementGraphicSymbol, within the
    /// caller's write access.
    /// </summary>
    private static void ResizeGraphicSymbol(
        RepositoryWriteAccess access,
        FamilyId graphicSymbolId,
        bool resizeToFit,
        GraphicSymbolResizeMode resizeMode)
    {
        // An unknown id makes this call return without changes, and the remaining symbols are
        // still processed.
        if (!access.TryGetPredefinedFamily(
                graphicSymbolId,
                out IPredefinedFamily? graphicSymbol))
        {
            return;
        }

        // Chains the two property setters on one editable view and discards the returned object.
        _ = graphicSymbol
            .AsEditable<IElementGraphicSymbol>()
            .SetProperty(f => f.ResizeToFit, resizeToFit)
            .SetProperty(f => f.ResizeMode, resizeMode);
    }
}
