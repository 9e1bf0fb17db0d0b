/*
 * Copies repository objects into a destination repository connection and looks up their
 * counterparts there. Each cloning entry point creates a fresh CloningSession and first makes the
 * top-level clones, either objects placed into a destination model or a root model that is cloned
 * or restored. It then runs a deep pass: it traverses references from each source and copies data
 * only for owners whose pair in the session's CloneMap was actually cloned. Finally it copies
 * instance values for the cloned pairs plus any extra values supplied. The order matters because
 * the deep pass reads the clone map that the first step fills. The translation methods build a
 * throwaway CloneObjectsTranslator over the destination's current root objects on each call.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.CloneComparer;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Cloner : ICloner
{
    private readonly IObjectInstanceCreator _objectInstanceCreator;
    private readonly IConcurrentObjectCloneComparerProvider _cloneComparerProvider;
    private readonly IConcurrentObjectCloneTranslatorProvider _cloneTranslatorProvider;
    private readonly IRepositoryObjectDataCloner _repositoryObjectDataCloner;
    private readonly IConcurrentDeprecatableRestorer _deprecatableRestorer;
    private readonly IConcurrentRepositoryObjectReferencesTraverser _referencesTraverser;
    /// <summary>
    /// This is the facade id of the predefined IDeprecatedObject family, resolved once in the
    /// constructor and handed to every session.
    /// </summary>
    private readonly FamilyFacadeId _deprecatedFacadeId;

    public Cloner(
        IRepositoryObjectDataCloner repositoryObjectDataCloner,
        IObjectInstanceCreator objectInstanceCreator,
        IConcurrentObjectCloneComparerProvider cloneComparerProvider,
        IConcurrentObjectCloneTranslatorProvider cloneTranslatorProvider,
        IConcurrentDeprecatableRestorer deprecatableRestorer,
        IConcurrentFamilyFacadeSchema facadeSchema,
        IConcurrentRepositoryObjectReferencesTraverser referencesTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(facadeSchema);
        Guard.ThrowIf.Argument.IsNull(deprecatableRestorer);
        Guard.ThrowIf.Argument.IsNull(cloneTranslatorProvider);
        Guard.ThrowIf.Argument.IsNull(cloneComparerProvider);
        Guard.ThrowIf.Argument.IsNull(objectInstanceCreator);
        Guard.ThrowIf.Argument.IsNull(repositoryObjectDataCloner);
        Guard.ThrowIf.Argument.IsNull(referencesTraverser);

        _repositoryObjectDataCloner = repositoryObjectDataCloner;
        _objectInstanceCreator = objectInstanceCreator;
        _cloneComparerProvider = cloneComparerProvider;
        _cloneTranslatorProvider = cloneTranslatorProvider;
        _deprecatableRestorer = deprecatableRestorer;
        _referencesTraverser = referencesTraverser;
        _deprecatedFacadeId = facadeSchema.GetPredefinedFamilyDescription(typeof(IDeprecatedObject)).FacadeId;
    }

    public ICloneMap CloneToModel<TObject>(ICloningRepositoryAccess destinationRepositoryConnection,
        IReadWriteRepositoryRootObject destinationModel, ConstantList<TObject> sourceObjects)
        where TObject : class, IReadOnlyRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection);
        Guard.ThrowIf.Argument.IsNull(destinationModel);
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceObjects.IsValid);

        // Same as the fuller overload, but with no additional instance values.
        return CloneToModel(destinationRepositoryConnection, destinationModel, sourceObjects, ConstantList<InstanceValuesToClone>.Empty);
    }

    public ICloneMap CloneToModel<TObject>(ICloningRepositoryAccess destinationRepositoryConnection,
        IReadWriteRepositoryRootObject destinationModel, ConstantList<TObject> sourceObjects,
        ConstantList<InstanceValuesToClone> additionalSourceInstanceValuesToClone)
        where TObject : class, IReadOnlyRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection);
        Guard.ThrowIf.Argument.IsNull(destinationModel);
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceObjects.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(additionalSourceInstanceValuesToClone.IsValid);

        // Default CloningParameters are used, so callers cannot pick a reimport strategy on this
        // path, and the session created below does not force new ids.
        var cloningParameters = new CloningParameters();

        CloningSession cloningSession = CreateCloningSession(destinationRepositoryConnection, cloningParameters, false);

        // The first pass only creates the clones inside destinationModel and records each pair.
        // Their data is copied in the deep pass, once every top-level pair exists.
        foreach (TObject sourceObject in sourceObjects)
        {
            cloningSession.CloneObject(destinationModel, sourceObject);
        }

        DoDeepCloning((ReadOnlyList<TObject>)sourceObjects, additionalSourceInstanceValuesToClone, cloningSession, cloningParameters);

        return cloningSession.CloneMap;
    }

    public ICloneMap RestoreOrCloneModel<TModel>(ICloningRepositoryAccess destinationRepositoryConnection, TModel sourceModel, bool forceGeneratingNewId, CloningParameters cloningParameters)
        where TModel : class, IReadOnlyRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection);
        Guard.ThrowIf.Argument.IsNull(sourceModel);
        Guard.ThrowIf.Argument.IsNull(cloningParameters);

        // Whether fresh ids are generated is left to the caller's forceGeneratingNewId, unlike
        // CloneModel, which always forces new ids.
        CloningSession cloningSession = CreateCloningSession(destinationRepositoryConnection, cloningParameters, forceGeneratingNewId);

        cloningSession.RestoreOrCloneRootObject(sourceModel);

        DoDeepCloning(sourceModel, cloningSession, cloningParameters);

        return cloningSession.CloneMap;
    }

    public ICloneMap CloneModel<TModel>(ICloningRepositoryAccess destinationRepositoryConnection, TModel sourceModel,
        CloningParameters cloningParameters)
        where TModel : class, IReadOnlyRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection);
        Guard.ThrowIf.Argument.IsNull(sourceModel);
        Guard.ThrowIf.Argument.IsNull(cloningParameters);

        CloningSession cloningSession = CreateCloningSession(destinationRepositoryConnection, cloningParameters, true);

        cloningSession.CloneRootObject(sourceModel);

        DoDeepCloning(sourceModel, cloningSession, cloningParameters);

        return cloningSession.CloneMap;
    }

    private void DoDeepCloning<TModel>(
        ReadOnlyList<TModel> sourceObjects,
        ConstantList<InstanceValuesToClone> additionalSourceInstanceValuesToClone,
        CloningSession cloningSession, CloningParameters cloningParameters)
        where TModel : class, IReadOnlyRepositoryObject
    {
        foreach (TModel model in sourceObjects)
        {
            TraverseAndClone(model, cloningSession, cloningParameters);
        }

        // Instance values are copied only after every source has been traversed, over the pairs
        // the session holds at that point.
        CloneInstanceValues(additionalSourceInstanceValuesToClone, cloningSession);
    }

    private void DoDeepCloning<TModel>(TModel sourceModel, CloningSession cloningSession, CloningParameters cloningParameters) where TModel : class, IReadOnlyRepositoryRootObject
    {
        TraverseAndClone(sourceModel, cloningSession, cloningParameters);

        // A whole-model clone has no extra instance values, so only the session's cloned pairs are
        // processed.
        CloneInstanceValues(ConstantList<InstanceValuesToClone>.Empty, cloningSession);
    }

    private void TraverseAndClone<TModel>(TModel sourceModel, ICloningSession cloningSession, CloningParameters cloningParameters)
        where TModel : class, IReadOnlyRepositoryObject
    {
        _referencesTraverser.Traverse(sourceModel, (ITraverseNode node) =>
            {
                // Nodes without an owner have nothing to copy here, but their children may, so
                // traversal continues into them.
                if (node.Owner == null)
                {
                    return TraverseControlFlowStatement.VisitNestedNodes;
                }

                // An owner that is absent from the clone map was not part of this run, so its
                // whole subtree is left alone.
                if (!cloningSession.CloneMap.TryGetClonePair(node.Owner, out ClonePair? clonePair))
                {
                    return TraverseControlFlowStatement.SkipNestedNodes;
                }

                // A pair that exists but is not flagged WasCloned keeps its destination data:
                // neither it nor anything beneath it is copied.
                if (!clonePair.WasCloned)
                {
                    return TraverseControlFlowStatement.SkipNestedNodes;
                }

                // Data is copied before the children are visited, so nested nodes are reached only
                // under an owner whose data has already been copied.
                _repositoryObjectDataCloner.CloneData(node, clonePair, cloningSession, cloningParameters);

                return TraverseControlFlowStatement.VisitNestedNodes;
            });
    }

    private void CloneInstanceValues(
        ConstantList<InstanceValuesToClone> additionalSourceInstanceValuesToClone,
        CloningSession cloningSession)
    {
        // The template marker pairs are included when source and clone live on different
        // connections; see GetClonedPairs.
        var clonedPairs = GetClonedPairs(cloningSession);

        foreach (ClonePair sourceObject in clonedPairs)
        {
            _repositoryObjectDataCloner.CloneInstanceValues(sourceObject, cloningSession);
        }

        foreach (InstanceValuesToClone instanceValuesToClone in additionalSourceInstanceValuesToClone)
        {
            _repositoryObjectDataCloner.CloneInstanceValues(instanceValuesToClone, cloningSession);
        }
    }

    public bool TryTranslateModel<TModel>(ICloningRepositoryAccess destinationRepositoryConnection, TModel sourceModel, [MaybeNullWhen(false)] out TModel translatedModel)
        where TModel : class, IReadOnlyRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(sourceModel);
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection);

        // A new translator is built on every call, so its caches last only for this lookup. The
        // candidate list is the destination's root objects of type TModel.
        var translator = new CloneObjectsTranslator<TModel>(
            destinationRepositoryConnection.GetRootObjects<TModel>().ToConstantList(),
            _cloneComparerProvider,
            _cloneTranslatorProvider);

        return translator.TryTranslateRootObject(sourceModel, out translatedModel);
    }

    public bool TryGetTranslatedObject(ICloningRepositoryReadAccess destinationRepositoryConnection, IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
    {
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection);

        // The candidates here are all destination roots, because the root type of the object is
        // not known in advance.
        var translator = new CloneObjectsTranslator<IReadOnlyRepositoryRootObject>(
            destinationRepositoryConnection.GetRootObjects().ToConstantList(),
            _cloneComparerProvider,
            _cloneTranslatorProvider);

        return translator.TryGetTranslatedObject(sourceObject, out translatedObject);
    }

    private CloningSession CreateCloningSession(ICloningRepositoryAccess destinationRepositoryConnection,
        CloningParameters cloningParameters, bool forceGeneratingNewId)
    {
        var session = new CloningSession(
            _objectInstanceCreator,
            _cloneComparerProvider,
            _cloneTranslatorProvider,
            destinationRepositoryConnection,
            _deprecatableRestorer,
            cloningParameters.GetReimportStrategyMap(),
            _deprecatedFacadeId,
            forceGeneratingNewId);

        return session;
    }

    private static IEnumerable<ClonePair> GetClonedPairs(CloningSession cloningSession)
    {
        // The first cloned pair stands in for the whole run: its source and clone decide which
        // connections are involved. If there is no cloned pair at all, there is nothing to
        // process.
        var originalClonedPair = cloningSession.GetClonedPairs().FirstOrDefault(p => p.WasCloned);

        if (originalClonedPair == null)
        {
            return Enumerable.Empty<ClonePair>();
        }

        // This is a lazy filter over the session's pairs, evaluated only when the caller
        // enumerates it.
        var regular = cloningSession.GetClonedPairs().Where(clonePair => clonePair.WasCloned);

        IReadOnlyRepositoryObjectReflection sourceReflection = originalClonedPair.SourceObject.GetObjectReflection();
        IRepositoryObjectReflection cloneReflection = originalClonedPair.ClonedObject.GetObjectReflection();

        // When both sides share a connection token, only the regular pairs are returned. Across
        // connections, two extra pairs linking the source's template markers to the destination's
        // are put in front, so they are processed before the regular pairs.
        if (sourceReflection.ConnectionToken == cloneReflection.ConnectionToken)
        {
            return regular;
        }

        return GetClonePairsForTemplateModels(sourceReflection, cloneReflection).Concat(regular);
    }

    private static IEnumerable<ClonePair> GetClonePairsForTemplateModels(
        IReadOnlyRepositoryObjectReflection sourceReflection,
        IRepositoryObjectReflection cloneReflection)
    {
        // This method is an iterator: the marker lookups and their invariant checks run only when
        // the result is enumerated inside CloneInstanceValues, not when GetClonedPairs returns.
        yield return CreateClonePairForTemplateModel(sourceReflection, cloneReflection,
            FamiliesByTemplateIdsProvider.FamilyByViewTemplateId);

        yield return CreateClonePairForTemplateModel(sourceReflection, cloneReflection,
            FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId);
    }

    private static ClonePair CreateClonePairForTemplateModel(
        IReadOnlyRepositoryObjectReflection sourceReflection,
        IRepositoryObjectReflection cloneReflection,
        RepositoryObjectId templateId)
    {
        // The same fixed templateId is looked up in both repositories, and the invariant fails if
        // either one lacks it.
        bool getSourcePropertyResult = sourceReflection.TryGetObject(templateId, out IReadOnlyRepositoryObject? sourceTemplateMarker);

        Guard.ThrowIf.Invariant.Failed(getSourcePropertyResult, "Repository must contain IConfiguration marker.");

        bool getPropertyResult = cloneReflection.TryGetObject(templateId, out IReadOnlyRepositoryObject? clonedTemplateModelReadOnly);

        Guard.ThrowIf.Invariant.Failed(getPropertyResult, "Repository must contain IConfiguration marker.");

        // The destination side must be writable, because the ClonePair below takes an
        // IReadWriteRepositoryObject clone. A read-only object becomes null here and fails the
        // null check.
        var readWriteClonedTemplateMarker = clonedTemplateModelReadOnly as IReadWriteRepositoryObject;

        Guard.ThrowIf.Variable.IsNull(readWriteClonedTemplateMarker);

        // The pair is marked as cloned even though its objects were looked up rather than copied,
        // so instance-value cloning handles it like the other cloned pairs.
        return new ClonePair(sourceTemplateMarker, readWriteClonedTemplateMarker, CloneObjectType.ClonedObject);
    }
}
