/*
 * Builds typed view descriptions keyed by view id, on top of the shared description-provider base.
 * Changed views come from the view-families dependency, and each view's families are read from it.
 * Facades for a family are fetched from the facade dependency. After a successful build, families
 * used by value-access members are mapped back to the view, so a changed facade can lead to the
 * view to rebuild. A failed build drops the mappings that point at that view. Creating a
 * description opens a read connection, finds the product view and passes its read interface type
 * to the creation function.
 */
using Prisarix.Extensions;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.Functional;
using Eldeza.Utils;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentViewDescriptionProvider<TDescription> : ConcurrentDescriptionProviderBase<TDescription,
    ViewDescriptionInfo, RepositoryObjectId>, IConcurrentViewDescriptionProvider<TDescription>
    where TDescription : class, IViewDescription
{
    /// <summary>
    /// Serves two roles: it gives the set of changed facade family ids, and it gives the facade for
    /// a single family id.
    /// </summary>
    private readonly IDependency<IConcurrentFamilyFacadeProvider> _facadeDependency;
    private readonly IDependencyWithUpdatedState<IConcurrentViewFamiliesProvider> _viewFamiliesDependency;
    private readonly IConcurrentRepository _repository;
    /// <summary>
    /// Maps a family id to the view whose build last used it through a value-access member. Each
    /// family maps to at most one view, so a later successful build of another view overwrites the
    /// entry.
    /// </summary>
    private readonly Dictionary<FamilyId, RepositoryObjectId> _backwardFamilyContentReferences = new();
    private readonly System.Threading.ReaderWriterLockSlim _rwLock = new();
    
    public ConcurrentViewDescriptionProvider(IDependency<IConcurrentFamilyFacadeProvider> facadeDependency,
        IDependencyWithUpdatedState<IConcurrentViewFamiliesProvider> viewFamiliesDependency,
        IDependency<IConcurrentFamilyTypeProvider> familyTypeProvider, IConcurrentRepository repository,
        IConcurrentFamilyFacadeSchema familyFacadeSchema) : base(familyTypeProvider, familyFacadeSchema)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(viewFamiliesDependency);
        Guard.ThrowIf.Argument.IsNull(facadeDependency);
        Guard.ThrowIf.Argument.IsNull(familyTypeProvider);
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);

        _facadeDependency = facadeDependency;
        _viewFamiliesDependency = viewFamiliesDependency;
        _repository = repository;
    }
    /// <summary>
    /// Returns None when the repository has no product view for the id. Otherwise the view's read
    /// interface type and the caller's parameters go to DescriptionInfo.CreationFunc, and the
    /// result is cast to TDescription.
    /// </summary>
    protected override Optional<TDescription> CreateDescription(RepositoryObjectId viewId, IReadOnlyList<object> parameters)
    {
        Guard.ThrowIf.Argument.IsNull(viewId);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // The connection stays open until the method returns, so the product view is read while it
        // is live.
        using var connection = _repository.ReadConnection();
        
        if (!connection.TryGetProductView(new ViewId(viewId), out var product))
            return Optional<TDescription>.None;

        var type = product.GetObjectReflection().DataDescriptor.ReadIfaceType;
        return (Optional<TDescription>)(TDescription)DescriptionInfo.CreationFunc(viewId, type, parameters);
    }

    /// <summary>
    /// The base bookkeeping runs first, then the backward references for this view are recorded.
    /// </summary>
    protected override void OnBuildDataSuccess(RepositoryObjectId input, ConcurrentDescriptionProviderBase.SelectedFamilies familiesByMembers)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        base.OnBuildDataSuccess(input, familiesByMembers);
        
        foreach (var member in DescriptionInfo.Members)
        {
            // Only members whose presence type means value access create backward references.
            // Families reached through other members never lead back to this view.
            if (PresenceTypeMeansValueAccess(member.PresenceType))
            {
                foreach (var family in familiesByMembers[member])
                {
                    // The write lock is taken and released for each family, not for the whole
                    // loop.
                    using var writeLock = _rwLock.UsingWriteLock();
                    _backwardFamilyContentReferences[family.Item1] = input;
                }
            }
        }
    }

    /// <summary>
    /// Removal runs in two phases: matching keys are collected under the read lock, then removed
    /// under the write lock. The value is checked again before removal because another build may
    /// remap a family between the two locks. For example, F→A is collected, then a build of B sets
    /// F→B; the re-check keeps F→B.
    /// </summary>
    protected override void OnBuildDataFail(RepositoryObjectId input)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        base.OnBuildDataFail(input);
        
        using var listHandler = Eldeza.CollectionsObjectPools.ListPool<FamilyId>.Instance.GetHandler(out var keysToRemove);
        using (_rwLock.UsingReadLock())
        {
            foreach (var (family, contentRef) in _backwardFamilyContentReferences)
            {
                if (Equals(contentRef, input)) 
                    keysToRemove.Add(family);
            }
        }

        using var writeLock = _rwLock.UsingWriteLock();
        foreach (var family in keysToRemove)
        {
            if (_backwardFamilyContentReferences.TryGetValue(family, out var mappedView) && Equals(mappedView, input))
                _backwardFamilyContentReferences.Remove(family, out _);
        }
    }

    /// <summary>
    /// The lookup uses only the family id; the evaluator is not consulted.
    /// </summary>
    protected override bool TryGetBackwardReference(IDependenciesEvaluator evaluator, FamilyId family, [MaybeNullWhen(false)] out RepositoryObjectId result) => 
        _backwardFamilyContentReferences.TryGetValue(family, out result);

    protected override IEnumerable<FamilyId> GetChangedFacades(IChangedInputsProvider changedInputsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        return changedInputsProvider.GetChangedInputs(_facadeDependency);
    }

    /// <summary>
    /// Returns null when the evaluator yields no facade for the family id.
    /// </summary>
    protected override IFamilyFacadeBase TryGetFacade(IDependenciesEvaluator evaluator, FamilyId input)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator);

        var optional = evaluator.GetData(_facadeDependency, input);
        return optional.HasValue ? optional.Value : null;
    }

    /// <summary>
    /// The changed views are exactly the inputs the view-families dependency reports as changed.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> GetChangedInputs(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        foreach (var element in changedInputsProvider.GetChangedInputs(_viewFamiliesDependency))
            yield return element;
    }

    /// <summary>
    /// The identity-changed flag from the view-families data is passed through unchanged, beside
    /// the wrapped family dictionary.
    /// </summary>
    protected override (FamiliesInElementDictionary, bool) GetFamilies(RepositoryObjectId element, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(element);
        Guard.ThrowIf.Argument.IsNull(evaluator);

        var (families, identityChanged) = evaluator.GetData(_viewFamiliesDependency, element);
        return (new FamiliesInElementDictionary(families), identityChanged);
    }
}
