/*
 * Decides which construction root an IFC import stands on: none, an existing repository product,
 * or a tree newly created from the file. TryChooseOrCreate checks its arguments and dispatches on
 * the root source. TryChooseExisting re-checks that the chosen product still fits the file's
 * spatial tree, and TryCreateFromFile builds the construction tree in the repository. Every path
 * sets both out values, and the error is null on every true return.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

using IfcMinimalRootFinder = Eldeza.Import.CommandHandlers.IfcConstructions.IfcConstructionMinimalRootFinder;

namespace Eldeza.Import.CommandHandlers.IfcConstructions
{
    internal static class ImportedConstructionRootChoices
    {
        public static bool TryChooseOrCreate(IRepositoryAccess access, IfcSpatialTree ifcSpatialTree, string ifcModelName,
            Optional<IfcModelConstructionRootSource> rootSource,
            out Optional<ImportedConstructionRootChoice> rootChoice, [MaybeNullWhen(true)] out string error)
        {
            Guard.ThrowIf.Argument.IsNull(access, nameof(access));
            Guard.ThrowIf.Argument.IsNull(ifcSpatialTree, nameof(ifcSpatialTree));  
            Guard.ThrowIf.Argument.IsNull(ifcModelName, nameof(ifcModelName));

            // An absent root source counts as success with an empty choice and no error, so
            // callers must not read None as a failure.
            if (!rootSource.HasValue)
            {
                rootChoice = Optional<ImportedConstructionRootChoice>.None;
                error = null;
                return true;
            }

            // An existing root product takes precedence. Only when there is none must the source
            // be the from-file kind, and the invariant below throws otherwise.
            if (rootSource.Value.TryGetExistingRootProduct(out var rootProductId))
                return TryChooseExisting(access.ReadAccess, ifcSpatialTree, rootProductId, out rootChoice, out error);

            Guard.ThrowIf.Invariant.Failed(rootSource.Value.IsCreatedFromFile,
                "The constructions of the IFC model stand either on an existing product or on the products created from the file");

            return TryCreateFromFile(access, ifcSpatialTree, ifcModelName, out rootChoice, out error);
        }

        /// <summary>
        /// Every link of the chain must hold: the product still exists, it has a construction kind,
        /// the file's tree has a minimal root, that root can be raised to the same kind, and the
        /// raised root's placement is not degenerate. Any failed link yields the same
        /// ConstructionsChangedAfterChoice message, so the caller cannot tell which check failed.
        /// </summary>
        private static bool TryChooseExisting(IRepositoryReadAccess readAccess, IfcSpatialTree ifcSpatialTree, ProductId rootProductId,
            out Optional<ImportedConstructionRootChoice> rootChoice, [MaybeNullWhen(true)] out string error)
        {
            if (readAccess.TryGetProduct(rootProductId, out var rootProduct)
                && Eldeza.Constructions.ConstructionNavigation.TryGetConstructionKind(rootProduct, out var rootKind)
                && IfcMinimalRootFinder.TryFindMinimalRoot(ifcSpatialTree, out var minimalRoot)
                && IfcMinimalRootFinder.TryRaiseToKind(minimalRoot, rootKind, out var root)
                && ConstructionPlacements.IsDegeneratePlacement(root.Construction.Placement) == false)
            {
                // The choice pairs the raised root, not the minimal one, with the id of the
                // existing product.
                rootChoice = new ImportedConstructionRootChoice(root, rootProductId);
                error = null;
                return true;
            }

            rootChoice = Optional<ImportedConstructionRootChoice>.None;
            error = Resources.Strings.ConstructionsChangedAfterChoice;
            return false;
        }

        /// <summary>
        /// Unlike the existing-product path, this one needs full repository access, because it
        /// creates a construction tree for the file's minimal root.
        /// </summary>
        private static bool TryCreateFromFile(IRepositoryAccess access, IfcSpatialTree ifcSpatialTree, string ifcModelName,
            out Optional<ImportedConstructionRootChoice> rootChoice, [MaybeNullWhen(true)] out string error)
        {
            if (!IfcMinimalRootFinder.TryFindMinimalRoot(ifcSpatialTree, out var fileRoot))
            {
                rootChoice = Optional<ImportedConstructionRootChoice>.None;
                error = Resources.Strings.ConstructionsNotCreated;
                return false;
            }

            // On failure the creator reports the faulty construction, and its name goes into the
            // degenerate-placement message.
            if (!IfcConstructionTreeCreator.TryCreate(access, fileRoot, ifcModelName, out var sourceProductForRoot, out var faultyConstruction))
            {
                rootChoice = Optional<ImportedConstructionRootChoice>.None;
                error = Resources.Strings.ConstructionsNotCreatedDegeneratePlacement(faultyConstruction.Construction.Name);
                return false;
            }

            // The choice pairs the file's minimal root with the id of the product created for it.
            rootChoice = new ImportedConstructionRootChoice(fileRoot, sourceProductForRoot.Id);
            error = null;
            return true;
        }
    }
}
