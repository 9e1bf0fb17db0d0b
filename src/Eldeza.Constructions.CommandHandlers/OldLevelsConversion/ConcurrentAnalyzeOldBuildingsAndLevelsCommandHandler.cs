/*
 * Answers an analysis command by opening a repository read connection for the length of the call
 * and passing it, with the backward reference provider, to OldBuildingsAndLevelsAnalyzer, whose
 * result becomes the output.
 */
namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAnalyzeOldBuildingsAndLevelsCommandHandler :
    IConcurrentRepositoryCommandHandler<OldBuildingsAndLevelsAnalysis, AnalyzeOldBuildingsAndLevelsCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;

    public ConcurrentAnalyzeOldBuildingsAndLevelsCommandHandler(
        IConcurrentRepository repository, IConcurrentBackwardReferenceProvider backwardReferenceProvider)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));

        _repository = repository;
        _backwardReferenceProvider = backwardReferenceProvider;
    }

    public bool TryHandle(AnalyzeOldBuildingsAndLevelsCommand input, out OldBuildingsAndLevelsAnalysis output)
    {
        // The read access is disposed when TryHandle returns, so the analyzer has to finish all
        // reading before it returns its result.
        using var readAccess = _repository.ReadConnection(true);
        output = OldBuildingsAndLevelsAnalyzer.Analyze(readAccess, _backwardReferenceProvider);
        // Success is reported unconditionally, so any failure inside the analyzer reaches the
        // caller as an exception and never as a false return.
        return true;
    }
}
