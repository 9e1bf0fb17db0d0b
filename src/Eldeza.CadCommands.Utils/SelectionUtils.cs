/*
 * Resolves CAD selections to view representations and product instance ids. Each entry point opens
 * or casts the selected object as a SpaceRigidViewEntity, reads its top view representation, and
 * then, when the item carries subentity paths and the representation is hierarchical, swaps it for
 * the descendants matching each path's GS marker. Multi-item overloads are all-or-nothing: one
 * item that fails to resolve makes the whole call return false with an empty list. The filtering
 * variant collects every representation first and only then keeps those of the requested type,
 * reporting whether anything was left out.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.CadContextMenu;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.CadCommands.Utils
{
    public static class SelectionUtils
    {
        /// <summary>
        /// Reads only the representation of the selected object itself; subentity paths are never
        /// consulted, so a pick inside a nested part still yields the top instance's id.
        /// </summary>
        public static bool TryGetTopProductInstanceId(
            OpenCadObjectService openService,
            ObjectId objectId,
            out ProductInstanceId productInstanceId)
        {
            productInstanceId = default!;
            if (!TryGetViewRepresentationOfObject<ProductInstanceViewRepresentation>(
                openService,
                objectId,
                out var viewRepresentation))
                return false;
            productInstanceId = viewRepresentation.Id.GetProductInstanceId();
            return true;
        }

        /// <summary>
        /// Succeeds only on exactly one match: a selection whose two subentity paths resolve to two
        /// instances returns false, just as one that resolves to none does.
        /// </summary>
        public static bool TryGetSingleAnyLevelProductInstanceId(
            OpenCadObjectService openService,
            SelectionItem selectionItem,
            out ProductInstanceId productInstanceId)
        {
            if (!TryGetAnyLevelProductInstanceIds(openService, selectionItem, out var productInstanceIds)
                || productInstanceIds.Count != 1)
            {
                productInstanceId = default!;
                return false;
            }

            productInstanceId = productInstanceIds[0];
            return true;
        }

        /// <summary>
        /// Each resolved representation, top-level or nested, is turned into its product instance
        /// id in the same order.
        /// </summary>
        public static bool TryGetAnyLevelProductInstanceIds(
            OpenCadObjectService openService,
            SelectionItem selectionItem,
            out ConstantList<ProductInstanceId> productInstanceIds)
        {
            if (!TryGetViewRepresentationsFromSelectionItem<ProductInstanceViewRepresentation>(
                    openService,
                    selectionItem,
                    out var viewRepresentations))
            {
                productInstanceIds = ConstantList<ProductInstanceId>.Empty;
                return false;
            }

            productInstanceIds = viewRepresentations
                .Select(viewRep => viewRep.Id.GetProductInstanceId())
                .ToConstantList();

            return true;
        }

        #region Single AnyLevel ViewRepresentation
        /// <summary>
        /// Same single-match rule as TryGetSingleAnyLevelProductInstanceId, but hands back the
        /// representation instead of its id.
        /// </summary>
        public static bool TryGetSingleAnyLevelProductInstanceViewRepresentation(
            OpenCadObjectService openService,
            SelectionItem selectionItem,
            [MaybeNullWhen(false)] out ProductInstanceViewRepresentation viewRepresentation)
        {
            if (!TryGetViewRepresentationsFromSelectionItem<ProductInstanceViewRepresentation>(openService, selectionItem, out var viewRepresentations)
                || viewRepresentations.Count != 1)
            {
                viewRepresentation = null;
                return false;
            }

            viewRepresentation = viewRepresentations.Single();
            return true;
        }

        /// <summary>
        /// Works on an object that is already open in the selection item, so no open service is
        /// needed here.
        /// </summary>
        public static bool TryGetSingleAnyLevelViewRepresentation<T>(
            ObjectSelectionItem objectSelectionItem,
            [MaybeNullWhen(false)] out T resultViewRepresentation)
            where T : IViewRepresentation
        {
            resultViewRepresentation = default!;
            if (!TryGetAnyLevelViewRepresentations(objectSelectionItem, out ConstantList<T> viewRepresentations))
                return false;

            if (viewRepresentations.Count != 1)
                return false;
            resultViewRepresentation = viewRepresentations[0];
            return true;
        }
        #endregion

        #region Get ViewRepresentations
        /// <summary>
        /// Fails when the selected database object is not a SpaceRigidViewEntity or does not carry
        /// a representation of type T.
        /// </summary>
        public static bool TryGetAnyLevelViewRepresentations<T>(
            ObjectSelectionItem objectSelectionItem,
            out ConstantList<T> viewRepresentations)
            where T : IViewRepresentation
        {
            if (!TryGetViewRepresentationOfEntity<T>(
                    objectSelectionItem.CadDbObject,
                    out var viewRepresentation))
            {
                viewRepresentations = ConstantList<T>.Empty;
                return false;
            }
            return TryCollectSelectedViewRepresentations(
                viewRepresentation,
                objectSelectionItem.SubentityPaths,
                out viewRepresentations);
        }

        /// <summary>
        /// Throws when the list is a default, uninitialized struct; an empty but valid list just
        /// returns false.
        /// </summary>
        public static bool TryGetAnyLevelViewRepresentations<T>(
            ConstantList<ObjectSelectionItem> objectSelectionItems,
            out ConstantList<T> viewRepresentations)
            where T : IViewRepresentation
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid);
            if (objectSelectionItems.IsEmpty)
            {
                viewRepresentations = ConstantList<T>.Empty;
                return false;
            }

            // Item count is only a capacity hint: an item with three subentity paths adds three
            // representations.
            int totalCount = objectSelectionItems.Count;
            var builder = ConstantList.CreateBuilder<T>(totalCount);
            foreach (var objectSelectionItem in objectSelectionItems)
            {
                // A single failing item discards everything gathered so far.
                if (!TryGetAnyLevelViewRepresentations(objectSelectionItem, out ConstantList<T> subEntitiesViewReps))
                {
                    viewRepresentations = ConstantList<T>.Empty;
                    return false;
                }

                builder.AddRangeReadOnly(subEntitiesViewReps);
            }

            viewRepresentations = builder.MoveToConstant();
            return true;
        }

        /// <summary>
        /// Same all-or-nothing collection as the ObjectSelectionItem list overload, except each
        /// item is opened by id through the open service.
        /// </summary>
        public static bool TryGetAnyLevelViewRepresentations<T>(
            OpenCadObjectService openService,
            SelectionSet selectionSet,
            out ConstantList<T> viewRepresentations)
            where T : IViewRepresentation
        {
            if (selectionSet.Items.Count == 0)
            {
                viewRepresentations = ConstantList<T>.Empty;
                return false;
            }

            int totalCount = selectionSet.Items.Count;
            var builder = ConstantList.CreateBuilder<T>(totalCount);
            foreach (var selectionItem in selectionSet.Items)
            {
                if (!TryGetViewRepresentationsFromSelectionItem(
                        openService,
                        selectionItem,
                        out ConstantList<T> subEntitiesViewReps))
                {
                    viewRepresentations = ConstantList<T>.Empty;
                    return false;
                }
                builder.AddRangeReadOnly(subEntitiesViewReps);
            }
            viewRepresentations = builder.MoveToConstant();
            return true;
        }
        /// <summary>
        /// Example: a selection that resolves to three representations, two of type T, gives a list
        /// of two, SomeItemsWereIgnored true and a return of true; if none are T, the flag is still
        /// true but the method returns false.
        /// </summary>
        public static bool TryFilterAnyLevelViewRepresentations<T>(
            OpenCadObjectService openService,
            SelectionSet selectionSet,
            out FilteredSelectionResult<T> filteredSelectionResult)
            where T : IViewRepresentation
        {
            // Collecting as IViewRepresentation means no item is rejected for its type at this
            // stage; type filtering happens afterwards.
            if (!TryGetAnyLevelViewRepresentations(openService, selectionSet, out ConstantList<IViewRepresentation> allViewRepresentations))
            {
                // A collection failure reports no ignored items, because nothing was resolved to
                // compare against.
                filteredSelectionResult = new FilteredSelectionResult<T>(
                    ConstantList<T>.Empty,
                    false);
                return false;
            }

            var builder = ConstantList.CreateBuilder<T>(
                selectionSet.Items.Count);
            foreach (IViewRepresentation viewRepresentation in allViewRepresentations)
            {
                if (viewRepresentation is T expectedViewRepresentation)
                    builder.Add(expectedViewRepresentation);
            }
            var resultViewRepresentations = builder.MoveToConstant();
            filteredSelectionResult = new FilteredSelectionResult<T>(
                resultViewRepresentations,
                resultViewRepresentations.Count.Equals(allViewRepresentations.Count) == false);
            return resultViewRepresentations.IsEmpty == false;
        }

        /// <summary>
        /// Opens the object read-only and fails if it cannot be opened as a SpaceRigidViewEntity.
        /// </summary>
        private static bool TryGetViewRepresentationOfObject<T>(
            OpenCadObjectService openService,
            ObjectId objectId,
            [MaybeNullWhen(false)] out T viewRepresentation)
            where T : IViewRepresentation
        {
            viewRepresentation = default;
            if (!openService.TryOpen(objectId, OpenMode.ForRead, out SpaceRigidViewEntity? viewEntity))
                return false;

            // The cookie is disposed when the method returns, after the representation has already
            // been read into the out parameter.
            using var baseVeCookie = viewEntity.ToCookie();
            return viewEntity.TryGetViewRepresentation(out viewRepresentation);
        }

        private static bool TryGetViewRepresentationOfEntity<T>(
            ICadDbObject cadDbObject,
            [MaybeNullWhen(false)] out T viewRepresentation)
            where T : IViewRepresentation
        {
            if (cadDbObject is not SpaceRigidViewEntity viewEntity)
            {
                viewRepresentation = default;
                return false;
            }

            return viewEntity.TryGetViewRepresentation(out viewRepresentation);
        }

        /// <summary>
        /// The item's subentity paths are copied into a ConstantList before nested lookup.
        /// </summary>
        public static bool TryGetViewRepresentationsFromSelectionItem<T>(
            OpenCadObjectService openService, SelectionItem selectionItem,
            out ConstantList<T> viewRepresentations)
            where T : IViewRepresentation
        {
            if (!TryGetViewRepresentationOfObject(
                    openService,
                    selectionItem.Id,
                    out T viewRepresentation))
            {
                viewRepresentations = ConstantList<T>.Empty;
                return false;
            }
            return TryCollectSelectedViewRepresentations(
                viewRepresentation,
                selectionItem.SubentityPaths.ToConstantList(),
                out viewRepresentations);
        }

        /// <summary>
        /// A representation that is not hierarchical, or a selection with no subentity paths,
        /// yields a one-element list holding the top representation and always succeeds, even when
        /// paths were supplied.
        /// </summary>
        private static bool TryCollectSelectedViewRepresentations<T>(T viewRepresentation,
            ConstantList<FullSubentityPath> subentityPaths,
            out ConstantList<T> viewRepresentations)
            where T : IViewRepresentation
        {
            if (viewRepresentation is not IHierarchicalViewRepresentation
                hierarchicalViewRepresentation
                || subentityPaths.IsEmpty)
            {
                viewRepresentations = ConstantList.Create(viewRepresentation);
                return true;
            }

            return TryCollectNestedViewRepresentation(
                hierarchicalViewRepresentation,
                subentityPaths,
                out viewRepresentations);
        }

        /// <summary>
        /// Empty path lists never reach here, because the caller already returned the top
        /// representation for them.
        /// </summary>
        private static bool TryCollectNestedViewRepresentation<T>(
            IHierarchicalViewRepresentation hierarchicalViewRepresentation,
            ConstantList<FullSubentityPath> subentityPaths,
            out ConstantList<T> viewRepresentations)
            where T : IViewRepresentation
        {
            var builder = ConstantList.CreateBuilder<T>(0);
            foreach (var subentityPath in subentityPaths)
            {
                IViewRepresentation resultViewRepresentation = default!;
                T result;
                // Each path is matched by GS marker among the descendants; two paths with the same
                // marker add the same descendant twice.
                if (hierarchicalViewRepresentation
                    .TryFindDescendantWithGsMarker(
                        subentityPath.GsMarker,
                        out resultViewRepresentation)
                    && resultViewRepresentation is T resultAsT)
                    result = resultAsT;
                else
                {
                    // A missing descendant or one not of type T fails the whole lookup rather than
                    // skipping that path.
                    viewRepresentations = ConstantList<T>.Empty;
                    return false;
                }
                builder.Add(result);
            }
            viewRepresentations = builder.MoveToConstant();
            return true;
        }
        #endregion
    }
}
