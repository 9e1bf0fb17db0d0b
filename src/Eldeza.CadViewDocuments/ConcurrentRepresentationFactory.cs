/*
 * Picks representation creators by document type and hands them the creation of top-level and
 * nested view representations. The constructor groups creators by DocumentType once, into a
 * constant dictionary. Both Try methods look up a creator through TryGetRepresentationCreator.
 * They pass the factory itself to the creator, which can then call back into it.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentRepresentationFactory : IConcurrentRepresentationFactory
{
    /// <summary>
    /// Keyed by document type; each value wraps every creator that declared that type.
    /// </summary>
    private readonly ConstantDictionary<Type, DocumentRepresentationCreators> _creators;

    public ConcurrentRepresentationFactory(IReadOnlyList<IViewRepresentationCreator> viewRepresentationCreators)
    {
        Guard.ThrowIf.Argument.IsNull(viewRepresentationCreators);

        // For example, three creators, two with type A and one with B, give two entries. An empty
        // list gives an empty dictionary.
        _creators = viewRepresentationCreators.GroupBy(creator => creator.DocumentType)
            .ToConstantDictionary(grouping => grouping.Key, grouping => new DocumentRepresentationCreators(grouping));
    }

    public bool TryCreateViewRepresentation(IDataCacheEntry<IDwgViewData> viewData,
        IDataCacheEntry<IDrawableObjectData> objectDataEntry, RepresentationCreationContext creationContext, 
        [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation)
    {
        Guard.ThrowIf.Argument.IsNull(creationContext);
        Guard.ThrowIf.Argument.IsNull(objectDataEntry);
        Guard.ThrowIf.Argument.IsNull(viewData);

        // Without a matching creator, the method returns false with a null out value instead of
        // throwing.
        if (TryGetRepresentationCreator(viewData, objectDataEntry, out var representationCreator) == false)
        {
            viewRepresentation = null;
            return false;
        }

        // Null is passed as the parent instance data for a top-level representation.
        viewRepresentation = representationCreator.
            CreateViewRepresentation(objectDataEntry, viewData, null, this, creationContext);
        
        return true;
    }

    public bool TryCreateNestedViewRepresentation(IDataCacheEntry<IDwgViewData> viewData, 
        IDataCacheEntry<IDrawableObjectData> objectDataEntry, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, 
        RepresentationCreationContext creationContext, [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation)
    {
        Guard.ThrowIf.Argument.IsNull(creationContext);
        Guard.ThrowIf.Argument.IsNull(parentProductInstanceData);
        Guard.ThrowIf.Argument.IsNull(objectDataEntry);
        Guard.ThrowIf.Argument.IsNull(viewData);

        if (TryGetRepresentationCreator(viewData, objectDataEntry, out var representationCreator) == false)
        {
            viewRepresentation = null;
            return false;
        }

        // Same as the top-level path, but the parent product instance data is passed to the
        // creator.
        viewRepresentation = representationCreator.
            CreateViewRepresentation(objectDataEntry, viewData, parentProductInstanceData, this, creationContext);

        return true;
    }
}
