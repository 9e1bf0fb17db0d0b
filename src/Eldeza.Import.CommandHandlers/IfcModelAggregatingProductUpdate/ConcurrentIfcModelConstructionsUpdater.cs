/*
 * Reconciles an aggregating product's root construction with an imported root choice, then binds
 * imported objects to constructions. With no choice, it removes any current root and unbinds every
 * containment. With a choice, it first checks that the chosen product can be inserted. It then
 * inserts the product when there is no root, moves the root when the product is already the root,
 * or removes the old root and inserts the new one. Finally it aligns the whole imported
 * construction tree with the placed root's tree, sets the bindings, and warns where several
 * imported constructions align to one construction.
 */
using Eldeza.Constructions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.Import.CommandHandlers.Resources;
using Eldeza.Import.Constructions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentIfcModelConstructionsUpdater : IConcurrentIfcModelConstructionsUpdater
    {
        /// <summary>
        /// The result is false only when the root cannot be placed or the alignment fails. Every
        /// problem is reported to errorsCollector, including errors in the no-choice path, which
        /// still returns true.
        /// </summary>
        public bool TryUpdateConstructionRootAndBindings(RepositoryWriteAccess writeAccess, IProduct aggregatingProduct, ReadOnlyList<IfcConstructions.ImportedObjectConstructionContainment> importedObjectContainments,
                                                         Optional<IfcConstructions.ImportedConstructionRootChoice> rootChoice, IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsNull(aggregatingProduct);
            // importedObjectContainments is a struct, so the IsValid check is what rejects a
            // default-initialized list.
            Guard.ThrowIf.Argument.IsStructNotInitialized(importedObjectContainments.IsValid, nameof(importedObjectContainments));
            Guard.ThrowIf.Argument.IsNull(errorsCollector);

            if (!rootChoice.HasValue)
            {
                RemoveRootAndUnbindObjects(aggregatingProduct, importedObjectContainments, errorsCollector);
                return true;
            }

            (ImportedConstructionTree.Node root, ProductId productId) = rootChoice.Value;
            IProduct chosenRootProduct = writeAccess.GetProduct(productId);
            TransformationMatrix rootPlacement = root.Construction.Placement;

            if (!TryPlaceRoot(aggregatingProduct, chosenRootProduct, rootPlacement, errorsCollector, out IReadOnlyProductInstance? placedRoot))
            {
                return false;
            }

            return TrySetBindingsToAlignedConstructions(aggregatingProduct, placedRoot, root, importedObjectContainments, errorsCollector);
        }

        private static void RemoveRootAndUnbindObjects(IProduct aggregatingProduct, ReadOnlyList<IfcConstructions.ImportedObjectConstructionContainment> importedObjectContainments, IErrorsCollector errorsCollector)
        {
            if (ConstructionNavigation.TryGetRootConstruction(aggregatingProduct.AsReadOnly(), out IReadOnlyProductInstance? currentRoot))
            {
                // A failed removal is only recorded: the objects are still unbound and the caller
                // still gets true.
                if (!ConstructionInsertions.TryRemoveRootConstruction(aggregatingProduct, currentRoot.Id, out string? error))
                {
                    errorsCollector.Add(Strings.RootNotRemoved(error));
                }
            }

            IfcConstructions.ImportedObjectConstructionBinder.UnbindAll(importedObjectContainments);
        }

        private static bool TryPlaceRoot(IProduct aggregatingProduct, IProduct chosenRootProduct, TransformationMatrix rootPlacement,
                                         IErrorsCollector errorsCollector, [NotNullWhen(true)] out IReadOnlyProductInstance? placedRoot)
        {
            // This check runs before the current root is examined, so an unusable chosen product
            // leaves the existing root untouched.
            if (!ConstructionInsertions.CanBeInsertedConstruction(chosenRootProduct.AsReadOnly(), out string? message))
            {
                errorsCollector.Add(Strings.RootNotInserted(chosenRootProduct.GetProductName(), message));

                placedRoot = null;
                return false;
            }

            if (!ConstructionNavigation.TryGetRootConstruction(aggregatingProduct.AsReadOnly(), out IReadOnlyProductInstance? currentRoot))
            {
                return TryInsertRoot(aggregatingProduct, chosenRootProduct, rootPlacement, errorsCollector, out placedRoot);
            }

            // When the product id is the same, the existing instance is kept and at most moved.
            // When it differs, the root is replaced, which gives a new instance.
            if (currentRoot.Product.Id == chosenRootProduct.Id)
            {
                MoveRootUnlessInPlace(aggregatingProduct, currentRoot, rootPlacement, errorsCollector);

                placedRoot = currentRoot;

                return true;
            }

            return TryReplaceRoot(aggregatingProduct, currentRoot, chosenRootProduct, rootPlacement, errorsCollector, out placedRoot);
        }

        private static bool TryInsertRoot(IProduct aggregatingProduct, IProduct chosenRootProduct, TransformationMatrix rootPlacement,
                                          IErrorsCollector errorsCollector, [NotNullWhen(true)] out IReadOnlyProductInstance? placedRoot)
        {
            if (!ConstructionInsertions.TryInsertAsRootConstruction(aggregatingProduct, chosenRootProduct, rootPlacement, out var productInstance, out var error))
            {
                errorsCollector.Add(Strings.RootNotInserted(chosenRootProduct.GetProductName(), error));

                placedRoot = null;
                return false;
            }

            // Views are only updated after the insertion has succeeded; a failed insertion returns
            // before this point.
            ConstructionViewFamilies.EnsureAddedToViews(aggregatingProduct);

            placedRoot = productInstance.AsReadOnly();

            return true;
        }

        private static void MoveRootUnlessInPlace(IProduct aggregatingProduct, IReadOnlyProductInstance currentRoot, TransformationMatrix rootPlacement, IErrorsCollector errorsCollector)
        {
            // The move is skipped only when the root has a space graphic facade whose
            // transformation already aligns with the target. A root without that facade is always
            // moved.
            if (currentRoot.TryGetPredefinedFacade(out ISpaceGraphicModel? rootPlacementFamily)
                && ModelsRepository.BasicData.Constructions.ConstructionPlacements.AlignsWith(rootPlacementFamily.Transformation, rootPlacement))
            {
                return;
            }

            // A failed move is recorded but not returned, so TryPlaceRoot still reports success
            // and passes on the current root.
            if (!ConstructionInsertions.TryMoveRootConstruction(aggregatingProduct, currentRoot.Id, rootPlacement, out var error))
            {
                errorsCollector.Add(Strings.RootNotMoved(error));
            }
        }

        private static bool TryReplaceRoot(IProduct aggregatingProduct, IReadOnlyProductInstance currentRoot, IProduct chosenRootProduct, TransformationMatrix rootPlacement,
                                           IErrorsCollector errorsCollector, [NotNullWhen(true)] out IReadOnlyProductInstance? placedRoot)
        {
            // Insertion is attempted only after the removal succeeds. If that insertion then
            // fails, the aggregating product is left with no root construction.
            if (!ConstructionInsertions.TryRemoveRootConstruction(aggregatingProduct, currentRoot.Id, out var error))
            {
                errorsCollector.Add(Strings.RootNotRemoved(error));

                placedRoot = null;
                return false;
            }

            return TryInsertRoot(aggregatingProduct, chosenRootProduct, rootPlacement, errorsCollector, out placedRoot);
        }

        private static bool TrySetBindingsToAlignedConstructions(IProduct aggregatingProduct, IReadOnlyProductInstance placedRoot, ImportedConstructionTree.Node importedRoot,
                                                                 ReadOnlyList<IfcConstructions.ImportedObjectConstructionContainment> importedObjectContainments, IErrorsCollector errorsCollector)
        {
            // The alignment must cover the whole imported tree against the placed root's
            // construction tree; on failure no bindings are set and the method returns false.
            if (!ImportedConstructionTreeAligner.TryAlignCompletely(importedRoot, placedRoot.SelectConstructionsInTree(), out var alignment))
            {
                errorsCollector.Add(Strings.ConstructionsChangedAfterChoice);
                return false;
            }

            IfcConstructions.ImportedObjectConstructionBinder.SetBindingsToNodeConstructions(importedObjectContainments, alignment, aggregatingProduct, errorsCollector);

            // These warnings are added after the bindings and do not affect the result.
            AddFileConstructionsAtOnePointWarnings(importedRoot, alignment, errorsCollector);

            return true;
        }

        private static void AddFileConstructionsAtOnePointWarnings(ImportedConstructionTree.Node importedRoot, ImportedConstructionTreeCompleteAlignment alignment, IErrorsCollector errorsCollector)
        {
            // Groups the imported nodes by the id of the repository construction each one is
            // aligned to.
            var importedConstructionsByAlignedConstructions = new Dictionary<ProductInstanceId, List<ImportedConstructionTree.Node>>();

            foreach (var node in importedRoot.SelectSubtree())
            {
                ProductInstanceId alignedConstructionId = alignment.GetAlignedConstruction(node).ConstructionId;

                if (!importedConstructionsByAlignedConstructions.TryGetValue(alignedConstructionId, out var importedConstructions))
                {
                    importedConstructions = new List<ImportedConstructionTree.Node>();
                    importedConstructionsByAlignedConstructions.Add(alignedConstructionId, importedConstructions);
                }

                importedConstructions.Add(node);
            }

            foreach (var importedConstructions in importedConstructionsByAlignedConstructions.Values)
            {
                // For example, if imported nodes 'A' and 'B' both align to the same construction,
                // one warning lists 'A', 'B' and that construction's path. A group with a single
                // node produces no warning.
                if (importedConstructions.Count > 1)
                {
                    var importedConstructionNames = importedConstructions.Select(node => "'" + node.Construction.Name + "'");

                    // Every node in the group shares the same construction id, so the first node's
                    // alignment supplies the path for the whole group.
                    errorsCollector.Add(Strings.FileConstructionsAtOnePoint(string.Join(", ", importedConstructionNames), alignment.GetAlignedConstruction(importedConstructions[0]).Path.Text));
                }
            }
        }
    }
}
