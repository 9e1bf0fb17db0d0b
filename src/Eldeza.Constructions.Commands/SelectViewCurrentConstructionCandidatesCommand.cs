/*
 * Defines a query for a view's construction candidates and the data type it returns.
 * ViewCurrentConstructionCandidates holds the candidate list and an optional current construction
 * id. TryGetCurrentConstructionId exposes that id in the try pattern, and a shared Empty instance
 * stands for a view with no candidates and no current construction.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Constructions.Commands.Resources;

namespace Eldeza.Constructions.Commands;

public sealed class SelectViewCurrentConstructionCandidatesCommand : IRepositoryCommand<ViewCurrentConstructionCandidates>
{
    public SelectViewCurrentConstructionCandidatesCommand(ViewId viewId)
    {
        ViewId = viewId;
    }

    public string Name => Strings.SelectViewCurrentConstructionCandidatesCommand;

    public ViewId ViewId { get; }
}

public sealed class ViewCurrentConstructionCandidates
{
    /// <summary>
    /// Kept private so that callers read it only through TryGetCurrentConstructionId.
    /// </summary>
    private readonly Optional<ProductInstanceId> _currentConstructionId;

    public ViewCurrentConstructionCandidates(
        ConstantList<ConstructionCandidate> candidates,
        Optional<ProductInstanceId> currentConstructionId)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(candidates.IsValid, nameof(candidates));

        Candidates = candidates;
        _currentConstructionId = currentConstructionId;
    }

    public ConstantList<ConstructionCandidate> Candidates { get; }

    /// <summary>
    /// The view's current construction, when it has one.
    /// </summary>
    public bool TryGetCurrentConstructionId(out ProductInstanceId currentConstructionId)
    {
        // When the id is None, the out value is ProductInstanceId.Empty and the method returns
        // false. Callers must check the return value before using the id.
        currentConstructionId = _currentConstructionId.ValueOrDefault(ProductInstanceId.Empty);
        return _currentConstructionId.HasValue;
    }

    /// <summary>
    /// A single shared instance, safe to reuse because the object is immutable. Its try method
    /// always returns false.
    /// </summary>
    public static ViewCurrentConstructionCandidates Empty { get; } =
        new(ConstantList<ConstructionCandidate>.Empty, Optional<ProductInstanceId>.None);
}
