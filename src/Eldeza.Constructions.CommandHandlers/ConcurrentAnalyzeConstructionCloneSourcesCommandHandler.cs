/*
 * Answers a clone-sources analysis by opening one read connection and reading the destination
 * product and destination view through it. It then hands the connection, the product and the
 * view's current construction to a CloneSourcesAnalyzer, which analyzes the command's sources.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Handlers.Base;
using Guard;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAnalyzeConstructionCloneSourcesCommandHandler
    : IConcurrentRepositoryCommandHandler<ConstructionCloneSourcesAnalysis, AnalyzeConstructionCloneSourcesCommand>
{
    #region Private Fields and Public Constructors

    private readonly IConcurrentRepository _repository;

    public ConcurrentAnalyzeConstructionCloneSourcesCommandHandler(IConcurrentRepository repository)
    {
        ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    #endregion

    #region IConcurrentRepositoryCommandHandler Implementation

    public bool TryHandle(AnalyzeConstructionCloneSourcesCommand input,
        [MaybeNullWhen(false)] out ConstructionCloneSourcesAnalysis output)
    {
        ThrowIf.Argument.IsNull(input);

        // The connection is disposed when TryHandle returns, so the analyzer must finish all its
        // reads inside Analyze.
        using var readConnection = _repository.ReadConnection(true);

        if (!readConnection.TryGetProduct(input.DestinationProductId, out var destinationProduct)
            || !readConnection.TryGetProductView(input.DestinationViewId,
                out var destinationView))
        {
            // A missing product and a missing view both yield false, with no output and no
            // message.
            output = null;

            return false;
        }

        var currentConstructionId = ConstructionViewFamilies.GetCurrentConstructionId(destinationView);

        var analyzer = new CloneSourcesAnalyzer(readConnection, destinationProduct, currentConstructionId);

        output = analyzer.Analyze(input.Sources);

        return true;
    }

    #endregion
}
