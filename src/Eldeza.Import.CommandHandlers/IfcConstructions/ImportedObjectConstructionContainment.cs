/*
 * Pairs each imported IFC component with its repository product instance and, where the spatial
 * tree places it, the construction tree node that contains it. Collect walks the imported
 * instances in order and looks each one up by IFC global id, dropping those with no repository
 * instance. A missing node is kept as an empty Optional, which the construction binder treats as
 * unbinding any current binding.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

using Eldeza.Functional;
using Eldeza.Import.Constructions;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcConstructions
{
    /// <summary>
    /// Node is None when the spatial tree has no node for the object.
    /// </summary>
    internal readonly record struct ImportedObjectConstructionContainment(
        IProductInstance Instance,
        Optional<ImportedConstructionTree.Node> Node);

    internal static class ImportedObjectConstructionContainments
    {
        public static ReadOnlyList<ImportedObjectConstructionContainment> Collect(
            IfcSpatialTree ifcSpatialTree,
            ConstantList<IfcComponentInstance> importedInstances,
            ReadOnlyDictionary<IfcGuid, IProductInstance> instancesByGlobalId)
        {
            Guard.ThrowIf.Argument.IsNull(ifcSpatialTree, nameof(ifcSpatialTree));
            Guard.ThrowIf.Argument.IsStructNotInitialized(importedInstances.IsValid, nameof(importedInstances));
            Guard.ThrowIf.Argument.IsStructNotInitialized(instancesByGlobalId.IsValid, nameof(instancesByGlobalId));

            // The capacity is the imported count, an upper bound, since skipped instances are not
            // added.
            var containmentsBuilder = new List<ImportedObjectConstructionContainment>(importedInstances.Count);
            foreach (var importedInstance in importedInstances)
            {
                if (TryGetContainment(ifcSpatialTree, importedInstance, instancesByGlobalId, out var containment))
                    containmentsBuilder.Add(containment);
            }

            return new ReadOnlyList<ImportedObjectConstructionContainment>(containmentsBuilder);
        }

        private static bool TryGetContainment(
            IfcSpatialTree ifcSpatialTree,
            IfcComponentInstance importedInstance,
            ReadOnlyDictionary<IfcGuid, IProductInstance> instancesByGlobalId,
            out ImportedObjectConstructionContainment containment)
        {
            // The instance is looked up by its IFC global id in the map of repository instances.
            if (!instancesByGlobalId.TryGetValue(importedInstance.IfcGlobalId, out var productInstance))
            {
                // The instance is removed from repository as duplicate in different families,
                // so that containment information must be ignored
                containment = default;
                return false;
            }

            // The node lookup uses the object's original index in the file, not its global id.
            var nodeOfObject = ifcSpatialTree.TryGetNodeOfObject(importedInstance.OriginalIndex, out var importedObjectNode)
                ? importedObjectNode
                : Optional<ImportedConstructionTree.Node>.None;

            containment = new ImportedObjectConstructionContainment(productInstance, nodeOfObject);
            return true;
        }
    }
}
