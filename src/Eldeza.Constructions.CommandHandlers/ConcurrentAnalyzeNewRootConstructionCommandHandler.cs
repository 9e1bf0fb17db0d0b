/*
 * Analyzes inserting a new root construction into a host product. It reads the host product and
 * the product to insert, lets RootConstructionReplacement build the resulting tree, and converts
 * that tree into a NewRootConstructionAnalysis.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Guard;
using Resources = Eldeza.Constructions.CommandHandlers.Resources.Strings;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAnalyzeNewRootConstructionCommandHandler
    : ConcurrentFallibleReadCommandHandler<NewRootConstructionAnalysis, AnalyzeNewRootConstructionCommand>
{
    #region Public Constructors

    public ConcurrentAnalyzeNewRootConstructionCommandHandler(IConcurrentRepository repository)
        : base(repository)
    {
        ThrowIf.Argument.IsNull(repository);
    }

    #endregion

    #region ConcurrentFallibleReadCommandHandler<,> Implementation

    protected override bool TryExecute(
        AnalyzeNewRootConstructionCommand command,
        IRepositoryReadAccess readAccess,
        [MaybeNullWhen(false)] out NewRootConstructionAnalysis output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        ThrowIf.Argument.IsNull(command);
        ThrowIf.Argument.IsNull(readAccess);

        output = null;

        // Each failure returns false with a single message. The host product is checked first, so
        // when both products are missing only the host message is reported.
        if (!readAccess.TryGetProduct(command.ProductId, out IReadOnlyProduct? hostProduct))
        {
            errorMessages = [Resources.CannotAccessHostProduct];

            return false;
        }

        // The new root construction id is read as a product, not as an instance.
        if (!readAccess.TryGetProduct(command.NewRootConstructionId, out IReadOnlyProduct? newRootConstructionProduct))
        {
            errorMessages = [Resources.CannotAccessConstructionToInsert];

            return false;
        }

        // A refusal from the tree analysis is passed through as the only error message.
        if (!RootConstructionReplacement.TryAnalyzeNewTree(hostProduct, newRootConstructionProduct,
                out var newTree, out string failureMessage))
        {
            errorMessages = [failureMessage];

            return false;
        }

        output = RootReplacementAnalysisOutputs.CreateNewRootConstructionAnalysis(newTree);
        errorMessages = null;

        return true;
    }

    #endregion
}
