/*
 * Analyzes replacing the root construction of a host product. It reads the host product, analyzes
 * its current tree with the help of backward references, and selects from all products in the
 * repository those that can become the new root construction. The old tree and these candidates
 * are then packed into a RootConstructionReplacementAnalysis.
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
internal sealed class ConcurrentAnalyzeRootConstructionReplacementCommandHandler
    : ConcurrentFallibleReadCommandHandler<RootConstructionReplacementAnalysis,
        AnalyzeRootConstructionReplacementCommand>
{
    #region Private Fields

    /// <summary>
    /// Provider of backward references, used only when analyzing the old tree.
    /// </summary>
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;

    #endregion

    #region Public Constructors

    public ConcurrentAnalyzeRootConstructionReplacementCommandHandler(IConcurrentRepository repository,
        IConcurrentBackwardReferenceProvider backwardReferenceProvider)
        : base(repository)
    {
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(backwardReferenceProvider);

        _backwardReferenceProvider = backwardReferenceProvider;
    }

    #endregion

    #region ConcurrentFallibleReadCommandHandler<,> Implementation

    protected override bool TryExecute(
        AnalyzeRootConstructionReplacementCommand command,
        IRepositoryReadAccess readAccess,
        [MaybeNullWhen(false)] out RootConstructionReplacementAnalysis output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        ThrowIf.Argument.IsNull(command);
        ThrowIf.Argument.IsNull(readAccess);

        output = null;

        // A missing host product is reported with a fixed message, and a failing old-tree analysis
        // with the message that analysis returns.
        if (!readAccess.TryGetProduct(command.ProductId, out IReadOnlyProduct? hostProduct))
        {
            errorMessages = [Resources.CannotAccessHostProduct];

            return false;
        }

        if (!RootConstructionReplacement.TryAnalyzeOldTree(hostProduct, readAccess, _backwardReferenceProvider,
                out var oldTree, out string failureMessage))
        {
            errorMessages = [failureMessage];

            return false;
        }

        // Candidates are chosen against the old tree from every product the read access returns.
        var newRootConstructionCandidates = RootConstructionReplacement.SelectNewRootConstructionCandidates(oldTree,
            readAccess.GetProducts());

        // The output is built with the same read access that the analysis used.
        output = RootReplacementAnalysisOutputs.CreateReplacementAnalysis(readAccess, oldTree,
            newRootConstructionCandidates);

        errorMessages = null;

        return true;
    }

    #endregion
}
