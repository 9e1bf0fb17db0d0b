/*
 * Base for concurrent calculation blocks that build one TDescription per id from the families
 * attached to that id. The constructor loads the generated DescriptionInfo for TDescription, whose
 * members each pair a facade type with a presence type. InvalidateInput dirties outputs from
 * changed inputs and from changed facades of observed family types. NeedToBuild then decides
 * whether a cached result can stay. BuildData groups families per member with SelectedFamilies,
 * resolves one parameter per non-Absence member and hands them to CreateDescription. The
 * facade-invalidated id set links the three: InvalidateInput adds ids, NeedToBuild forces a
 * rebuild for them, and BuildData removes them.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Utils;
using Prisarix.Collections;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Guard;
using Prisarix.StructLinq;
using NonBlocking;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BimBlocks;

public abstract class ConcurrentDescriptionProviderBase<TDescription, TDescriptionInfo, TId> :
    ConcurrentDescriptionProviderBase, IConcurrentCalculationBlock<TId, Optional<TDescription>>
    where TDescription : class
    where TDescriptionInfo : IDescriptionInfo
{
    private readonly IDependency<IConcurrentFamilyTypeProvider> _familyTypeProvider;
    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;

    /// <summary>
    /// Ids whose facade contents changed even though their family set may not have. Membership
    /// forces NeedToBuild to return true until BuildData removes the id.
    /// </summary>
    private readonly ConcurrentHashSet<TId> _idsInvalidatedBecauseOfFacadeChanges = new();

    protected TDescriptionInfo DescriptionInfo { get; }

    protected ConcurrentDescriptionProviderBase(
        IDependency<IConcurrentFamilyTypeProvider> familyTypeProvider,
        IConcurrentFamilyFacadeSchema familyFacadeSchema)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
        Guard.ThrowIf.Argument.IsNull(familyTypeProvider, nameof(familyTypeProvider));

        _familyTypeProvider = familyTypeProvider;
        _familyFacadeSchema = familyFacadeSchema;

        // Construction fails unless a generated description info is registered for TDescription,
        // so every instance has a non-null DescriptionInfo.
        if (!GeneratedDescriptionsMap<TDescriptionInfo>.Map.TryGetValue(typeof(TDescription), out var info))
        {
            throw new InvalidOperationException(
                $"Can't find the generated implementation of {typeof(TDescription)}, do you forget attribute or to reference the Eldeza.ProductDescriptions.Generation project?");
        }

        DescriptionInfo = info;
    }

    protected abstract bool TryGetBackwardReference(IDependenciesEvaluator evaluator, FamilyId family, [MaybeNullWhen(false)] out TId result);

    protected abstract IEnumerable<FamilyId> GetChangedFacades(IChangedInputsProvider changedInputsProvider);

    protected abstract IFamilyFacadeBase? TryGetFacade(IDependenciesEvaluator evaluator, FamilyId input);

    public virtual void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

        // With no members, no family can affect the description, so there is nothing to
        // invalidate. BuildData then creates the description with an empty parameter list.
        if (DescriptionInfo.Members.IsEmpty)
        {
            return;
        }

        var changedInputs = GetChangedInputs(changedInputsProvider, evaluator);
        invalidator.InvalidateOutputs(changedInputs);

        foreach (var changedFacade in GetChangedFacades(changedInputsProvider))
        {
            var familyObjectId = evaluator.GetData(_familyTypeProvider, changedFacade.DataObjectId);
            // A family whose type lookup returns null still triggers invalidation, so an unknown
            // type is treated as observed rather than skipped.
            if (familyObjectId is null || IsObservedFacadeFamily(familyObjectId))
            {
                if (TryGetBackwardReference(evaluator, changedFacade, out var result))
                {
                    invalidator.InvalidateOutput(result);
                    // The id is remembered because the family selection may look unchanged, and
                    // NeedToBuild would otherwise keep the stale result.
                    _idsInvalidatedBecauseOfFacadeChanges.TryAdd(result);
                }
            }
        }
    }

    /// <summary>
    /// Only members that read facade contents (FullContent or ListOfFullContent) count. A change to
    /// a facade used only for presence cannot alter the description.
    /// </summary>
    private bool IsObservedFacadeFamily(Type familyId)
    {
        foreach ((Type type, PresenceType presenceType) in DescriptionInfo.Members)
        {
            Type facadeType = type;
            if (PresenceTypeMeansValueAccess(presenceType) && facadeType.IsAssignableFrom(familyId))
            {
                return true;
            }
        }

        return false;
    }

    protected abstract IEnumerable<TId> GetChangedInputs(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator);

    public void AskForPrefetch(TId input, IPrefetcher evaluator)
    {
    }

    /// <summary>
    /// Checks run in this order: a facade-invalidated id, a missing result, families not found
    /// (keep the current result), no valid selection, a result that cannot report staleness, and
    /// finally a per-member staleness check.
    /// </summary>
    public bool NeedToBuild(TId input, Optional<TDescription> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));

        if (_idsInvalidatedBecauseOfFacadeChanges.Contains(input))
        {
            return true;
        }

        if (!currentResult.HasValue)
        {
            return true;
        }

        var (result, found) = GetFamilies(input, evaluator);
        if (!found)
        {
            // When families can't be found, the existing result is kept instead of being rebuilt.
            return false;
        }

        using var familiesByMembers = SelectedFamilies.Build(result, DescriptionInfo.Members, _familyFacadeSchema);
        if (familiesByMembers.IsNone())
        {
            return true;
        }

        // A result that does not implement INeedRebuildProvider cannot tell whether it is stale,
        // so it is always rebuilt.
        if (currentResult.Value is not INeedRebuildProvider sourceObjectFacadesSet)
        {
            return true;
        }

        foreach (var member in DescriptionInfo.Members)
        {
            if (sourceObjectFacadesSet.NeedRebuild(member, familiesByMembers[member]))
            {
                return true;
            }
        }

        return false;
    }

    protected abstract (FamiliesInElementDictionary families, bool found) GetFamilies(TId element, IDependenciesEvaluator evaluator);

    protected abstract Optional<TDescription> CreateDescription(TId id, IReadOnlyList<object> parameters);

    public Optional<TDescription> BuildData(TId input, Optional<Optional<TDescription>> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        if (DescriptionInfo.Members.IsEmpty)
        {
            return CreateDescription(input, Array.Empty<object>());
        }

        // The found flag is ignored here; the selection below decides success.
        var (result, _) = GetFamilies(input, evaluator);

        using var familiesByMembers = SelectedFamilies.Build(result, DescriptionInfo.Members, _familyFacadeSchema);
        if (familiesByMembers.IsNone())
        {
            OnBuildDataFail(input);
            // The flag is removed even on failure, so the next NeedToBuild falls back to the
            // ordinary checks.
            _idsInvalidatedBecauseOfFacadeChanges.TryRemove(input);
            return Optional<TDescription>.None;
        }

        IReadOnlyList<object>? parameters = TryGetParameters(evaluator, familiesByMembers);
        // The flag is removed before parameters are checked, so a build that fails on parameters
        // also clears it.
        _idsInvalidatedBecauseOfFacadeChanges.TryRemove(input);
        if (parameters is null)
        {
            OnBuildDataFail(input);
            return Optional<TDescription>.None;
        }
        OnBuildDataSuccess(input, familiesByMembers);
        return CreateDescription(input, parameters);
    }

    /// <summary>
    /// Hook called only after parameters resolve, just before CreateDescription. The default does
    /// nothing.
    /// </summary>
    protected virtual void OnBuildDataSuccess(TId input, SelectedFamilies familiesByMembers)
    {
    }

    /// <summary>
    /// Hook called when no family selection exists or a parameter can't be resolved. The default
    /// does nothing.
    /// </summary>
    protected virtual void OnBuildDataFail(TId input)
    {

    }

    /// <summary>
    /// Returns null as soon as one member can't be resolved, so a description is never built with
    /// missing parameters. Absence members add no parameter, so the list can be shorter than
    /// the member count.
    /// </summary>
    private IReadOnlyList<object>? TryGetParameters(IDependenciesEvaluator evaluator, SelectedFamilies familiesByMember)
    {
        var members = DescriptionInfo.Members;
        // The member count is an upper bound on capacity, because Absence members add nothing.
        var descriptionParameters = new List<object>(members.Count);

        foreach (var member in members)
        {
            if (member.PresenceType == PresenceType.Absence)
            {
                continue;
            }
            var ids = familiesByMember[member];

            object? param = TryGetParameter(evaluator, ids, member.PresenceType);
            if (param is null)
            {
                return null;
            }

            descriptionParameters.Add(param);
        }

        return descriptionParameters;
    }

    /// <summary>
    /// Presence types whose parameter is the facade content itself rather than the family id and
    /// type.
    /// </summary>
    protected static bool PresenceTypeMeansValueAccess(PresenceType presenceType)
    {
        return presenceType == PresenceType.FullContent || presenceType == PresenceType.ListOfFullContent;
    }

    private object? TryGetParameter(
        IDependenciesEvaluator evaluator,
        ReadOnlySet<(FamilyId id, Type facadeType)> familyIds,
        PresenceType presenceType)
    {
        // FullContent and Presence expect exactly one family for the member. A FullContent
        // facade that can't be found yields null and fails the build, while collections skip
        // missing facades.
        return presenceType switch
        {
            PresenceType.FullContent => TryGetFacade(evaluator, familyIds.Single().id),
            PresenceType.ListOfFullContent => GetFamilyFacades(evaluator, familyIds),
            PresenceType.ListOfPresence =>
                familyIds.Select(typedId => (typedId.id, typedId.facadeType)).ToList(),
            PresenceType.Presence => familyIds.Single(),
            _ => throw new NotSupportedException($"Member is not supported {presenceType}")
        };
    }

    /// <summary>
    /// Missing facades are dropped instead of failing the build. For example, three families with
    /// one unresolved facade give a list of two.
    /// </summary>
    private List<IFamilyFacadeBase> GetFamilyFacades(
        IDependenciesEvaluator evaluator,
        ReadOnlySet<(FamilyId, Type)> familyIds)
    {
        var facades = new List<IFamilyFacadeBase>(familyIds.Count);
        foreach (var id in familyIds)
        {
            var facade = TryGetFacade(evaluator, id.Item1);
            if (facade != null)
            {
                facades.Add(facade);
            }
        }

        return facades;
    }
}
