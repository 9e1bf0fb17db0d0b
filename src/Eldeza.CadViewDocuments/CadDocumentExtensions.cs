/*
 * Extension methods on a CAD document that prompt for an entity and repeat the prompt until the
 * pick yields a view representation of the wanted type. Each selection loop asks the document's
 * selection set manager for one entity with the given hint. A pick that fails a check clears the
 * selection set before the next attempt, and a loop returns false only when the selection call
 * itself reports no pick. The top-level and any-level selectors are passed as a delegate into one
 * shared loop, which further demands a product instance holding a drawable family of a given
 * facade type.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.StructLinq;

namespace Eldeza.CadViewDocuments;

public static class CadDocumentExtensions
{
    /// <summary>
    /// Matches the signature of both public selection methods, so the shared instance loop can run
    /// with either of them.
    /// </summary>
    private delegate bool TrySelectEntityWithRepresentationDelegate<TRepresentation>(
        CadDocumentCookie document,
        OpenCadObjectService openService,
        string hint,
        [MaybeNullWhen(false)] out TRepresentation viewRepresentation)
        where TRepresentation : IViewRepresentation;

    public static bool TrySelectTopLevelEntityWithRepresentation<TRepresentation>(
        this CadDocumentCookie document,
        OpenCadObjectService openService,
        string hint,
        [MaybeNullWhen(false)] out TRepresentation viewRepresentation)
        where TRepresentation : IViewRepresentation
    {
        Guard.ThrowIf.Argument.IsNull(hint);
        Guard.ThrowIf.Argument.IsNull(document);

        SelectionSetManagerCookie selectionSet = document.SelectionSetManager;

        // A rejected pick does not end the loop; only a false result from the selection call ends
        // it, and the out value is then reset to default.
        while (selectionSet.TrySelectOneTopLevelEntityIfNotSelected(hint, out ObjectId id))
        {
            if (TryGetRepresentation(openService, id, out viewRepresentation))
            {
                return true;
            }

            // Clearing here comes before the next selection call, so a rejected entity does not
            // stay selected into the next pass.
            document.ClearSelectionSet();
        }

        viewRepresentation = default;
        return false;
    }

    /// <summary>
    /// An any-level pick may point into an entity through subentity paths; when it does, the result
    /// comes from a nested representation rather than from the picked entity.
    /// </summary>
    public static bool TrySelectAnyLevelEntityWithRepresentation<TRepresentation>(
        this CadDocumentCookie document,
        OpenCadObjectService openService,
        string hint,
        [MaybeNullWhen(false)] out TRepresentation viewRepresentation)
        where TRepresentation : IViewRepresentation
    {
        Guard.ThrowIf.Argument.IsNull(hint);
        Guard.ThrowIf.Argument.IsNull(document);

        SelectionSetManagerCookie selectionSet = document.SelectionSetManager;

        while (selectionSet.TrySelectOneAnyLevelEntityIfNotSelected(
                   hint,
                   out SelectionItem selectionItem))
        {
            if (!TryGetRepresentation(openService, selectionItem.Id, out TRepresentation? entityViewRepresentation))
            {
                document.ClearSelectionSet();
                continue;
            }

            // No subentity path means the top entity itself was picked, so its own representation
            // is the answer.
            if (selectionItem.SubentityPaths.IsEmpty)
            {
                viewRepresentation = entityViewRepresentation;
                return true;
            }

            // Only the first subentity path's graphics marker is used; the descendant found must
            // also be of the requested type, or the pick is rejected.
            if (TryGetNestedRepresentation(entityViewRepresentation, selectionItem.SubentityPaths.First().GsMarker,
                    out viewRepresentation))
            {
                return true;
            }

            document.ClearSelectionSet();
        }

        viewRepresentation = default;
        return false;
    }

    /// <summary>
    /// Selects a top-level product instance that contains a drawable family of the facade type, and
    /// returns its data cache entry rather than the representation.
    /// </summary>
    public static bool TrySelectTopLevelInstanceEntityWithInnerSingleDrawableFamily<TDrawableFacade>(
        this CadDocumentCookie document,
        OpenCadObjectService openService,
        string hint,
        [MaybeNullWhen(false)] out IDataCacheEntry<IProductInstanceData> instanceData)
        where TDrawableFacade : class, ISingleFamilyFacade, IDrawable
    {
        Guard.ThrowIf.Argument.IsNull(hint);
        Guard.ThrowIf.Argument.IsNull(document);

        return TrySelectInstanceEntityWithInnerSingleDrawableFamily<TDrawableFacade>(
            document,
            TrySelectTopLevelEntityWithRepresentation,
            openService,
            hint,
            out instanceData);
    }

    public static bool TrySelectAnyLevelInstanceEntityWithInnerSingleDrawableFamily<TDrawableFacade>(
        this CadDocumentCookie document,
        OpenCadObjectService openService,
        string hint,
        [MaybeNullWhen(false)] out IDataCacheEntry<IProductInstanceData> instanceData)
        where TDrawableFacade : class, ISingleFamilyFacade, IDrawable
    {
        Guard.ThrowIf.Argument.IsNull(hint);
        Guard.ThrowIf.Argument.IsNull(document);

        return TrySelectInstanceEntityWithInnerSingleDrawableFamily<TDrawableFacade>(
            document,
            TrySelectAnyLevelEntityWithRepresentation,
            openService,
            hint,
            out instanceData);
    }

    /// <summary>
    /// Replaces the current selection with the empty set, which the selection loops rely on between
    /// attempts.
    /// </summary>
    public static void ClearSelectionSet(this CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        document.SelectionSetManager.SetSelectionSet(SelectionSet.Empty);
    }

    public static void ZoomToModelSpaceExtents(this CadDocumentCookie document, OpenCadObjectService openService,
        DocManager docManager)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        using CadObjectCookie<IDbBlockTable> tableCookie = openService.OpenBlockTableOrThrow(document.Database);
        using CadObjectCookie<IDbBlockTableRecord> recordCookie =
            openService.OpenModelSpaceOrThrow(tableCookie.Object);

        // When the model space reports no geometric extents, nothing is zoomed.
        if (recordCookie.Object.GetGeomExtents() is { } extents)
        {
            docManager.ZoomTo(document, extents, relativePanningMargin: 1d);
        }
    }

    /// <summary>
    /// Shared loop: the given selector supplies instance representations, and a pick is kept only
    /// when its data can be read and has a matching drawable family.
    /// </summary>
    private static bool TrySelectInstanceEntityWithInnerSingleDrawableFamily<TDrawableFacade>(
        this CadDocumentCookie document,
        TrySelectEntityWithRepresentationDelegate<ProductInstanceViewRepresentation> selectMethod,
        OpenCadObjectService openService,
        string hint,
        [MaybeNullWhen(false)] out IDataCacheEntry<IProductInstanceData> instanceData)
        where TDrawableFacade : class, ISingleFamilyFacade, IDrawable
    {
        while (selectMethod(document, openService, hint, out ProductInstanceViewRepresentation? representation))
        {
            // Cached data that cannot be read counts the same as a missing family: the selection
            // is cleared and the prompt repeats.
            if (representation.ProductInstanceData.TryGetData(out IProductInstanceData? data)
                && data.DrawableFamiliesData.Any(entry => entry.IsEntryOfDrawableFamilyData<TDrawableFacade>()))
            {
                instanceData = representation.ProductInstanceData;
                return true;
            }

            document.ClearSelectionSet();
        }

        instanceData = null;
        return false;
    }

    /// <summary>
    /// Opens the object for read as a rigid view entity; an id of any other entity type gives
    /// false.
    /// </summary>
    private static bool TryGetRepresentation<TRepresentation>(
        OpenCadObjectService openService,
        ObjectId objectId,
        [MaybeNullWhen(false)] out TRepresentation viewRepresentation)
        where TRepresentation : IViewRepresentation
    {
        if (!openService.TryOpen(objectId, OpenMode.ForRead, out SpaceRigidViewEntity? rigidEntity))
        {
            viewRepresentation = default;
            return false;
        }

        using CadObjectCookie<SpaceRigidViewEntity> rigidCookie = rigidEntity.ToCookie();

        // A missing mediator or a representation of another type both give false.
        if (rigidEntity.RepresentationMediator?.ViewRepresentation is not TRepresentation typedViewRepresentation)
        {
            viewRepresentation = default;
            return false;
        }

        viewRepresentation = typedViewRepresentation;
        return true;
    }

    private static bool TryGetNestedRepresentation<TRepresentation>(
        TRepresentation representation,
        GsMarker gsMarker,
        [MaybeNullWhen(false)] out TRepresentation viewRepresentation)
        where TRepresentation : IViewRepresentation
    {
        // Only hierarchical representations can be searched by graphics marker; any other gives
        // false.
        if (representation is not IHierarchicalViewRepresentation hierarchical)
        {
            viewRepresentation = default;
            return false;
        }

        if (!hierarchical.TryFindDescendantWithGsMarker(gsMarker, out IViewRepresentation? repr)
            || repr is not TRepresentation typedRepresentation)
        {
            viewRepresentation = default;
            return false;
        }

        viewRepresentation = typedRepresentation;
        return true;
    }
}
