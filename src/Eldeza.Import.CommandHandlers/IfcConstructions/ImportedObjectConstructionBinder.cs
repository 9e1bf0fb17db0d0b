/*
 * Reconciles the construction bindings of imported product instances with the aligned construction
 * tree. SetBindingsToNodeConstructions first decides, for each instance, whether it must be bound
 * to a construction, left alone, or unbound. It then clears the stale bindings, and finally binds
 * the instances in one group per construction, adding failures to the errors collector. UnbindAll
 * clears the existing binding of each given instance that has one. Each instance lands in at most
 * one of the bind or unbind sets.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

using Eldeza.Constructions;
using Eldeza.Import.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcConstructions
{
    internal static class ImportedObjectConstructionBinder
    {
        public static void SetBindingsToNodeConstructions(
            ReadOnlyList<ImportedObjectConstructionContainment> importedObjectContainments,
            ImportedConstructionTreeCompleteAlignment alignment,
            IProduct aggregatingProduct,
            IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(importedObjectContainments.IsValid, nameof(importedObjectContainments));
            Guard.ThrowIf.Argument.IsNull(alignment, nameof(alignment));
            Guard.ThrowIf.Argument.IsNull(aggregatingProduct, nameof(aggregatingProduct));
            Guard.ThrowIf.Argument.IsNull(errorsCollector, nameof(errorsCollector));

            // Instances are grouped by target construction id, so each construction gets a single
            // bind call holding all its objects.
            var objectsToBindByConstructionBuilders = new Dictionary<ProductInstanceId, ConstantList<IProductInstance>.Builder>();
            var objectsToUnbind = new List<IProductInstance>();
            foreach (var containment in importedObjectContainments)
                CollectBindingChange(containment, alignment, objectsToBindByConstructionBuilders, objectsToUnbind);

            // Changes are applied only after every containment has been inspected, so collection
            // reads the bindings as they stood before this pass.
            foreach (var instance in objectsToUnbind)
                ConstructionBindings.ClearBindingWrittenInCurrentContext(instance);

            foreach (var (constructionId, objectsToBindBuilder) in objectsToBindByConstructionBuilders)
                BindObjects(aggregatingProduct, objectsToBindBuilder.MoveToConstant(), constructionId, errorsCollector);
        }

        /// <summary>
        /// Only instances that currently have a construction binding are cleared; the node part of
        /// each containment is ignored.
        /// </summary>
        public static void UnbindAll(ReadOnlyList<ImportedObjectConstructionContainment> importedObjectContainments)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(importedObjectContainments.IsValid, nameof(importedObjectContainments));

            foreach (var (instance, _) in importedObjectContainments)
            {
                if (ConstructionTreeObjects.TryGetConstructionFromBinding(instance.AsReadOnly(), out _))
                    ConstructionBindings.ClearBindingWrittenInCurrentContext(instance);
            }
        }

        private static void CollectBindingChange(
            ImportedObjectConstructionContainment containment,
            ImportedConstructionTreeCompleteAlignment alignment,
            Dictionary<ProductInstanceId, ConstantList<IProductInstance>.Builder> objectsToBindByConstruction,
            List<IProductInstance> objectsToUnbind)
        {
            var (instance, importedNode) = containment;

            // There are four cases. A node whose aligned construction equals the current binding
            // needs nothing. A node with a different binding, or with no binding, is queued for
            // binding. No node but an existing binding is queued for unbinding. No node and no
            // binding is left untouched.
            var isConstructed = ConstructionTreeObjects.TryGetConstructionFromBinding(instance.AsReadOnly(), out var boundConstructionId);
            if (importedNode.HasValue)
            {
                // The imported node is mapped through the alignment to a repository construction
                // id, so the comparison is made in repository ids, not file nodes.
                var constructionId = alignment.GetAlignedConstruction(importedNode.Value).ConstructionId;
                if (isConstructed && boundConstructionId.Equals(constructionId))
                    return;

                AddObjectToBind(objectsToBindByConstruction, constructionId, instance);
            }
            else if (isConstructed)
            {
                objectsToUnbind.Add(instance);
            }
        }

        /// <summary>
        /// The builder is created with zero initial capacity the first time a construction id is
        /// seen, then reused for later instances of that construction.
        /// </summary>
        private static void AddObjectToBind(
            Dictionary<ProductInstanceId, ConstantList<IProductInstance>.Builder> objectsToBindByConstruction,
            ProductInstanceId constructionId,
            IProductInstance instance)
        {
            if (!objectsToBindByConstruction.TryGetValue(constructionId, out var objectsToBindBuilder))
            {
                objectsToBindBuilder = ConstantList.CreateBuilder<IProductInstance>(0);
                objectsToBindByConstruction.Add(constructionId, objectsToBindBuilder);
            }

            objectsToBindBuilder.Add(instance);
        }

        /// <summary>
        /// When TryBindObjectsToConstruction returns false, only its single error is reported.
        /// Otherwise each per-object skip reason is added to the collector.
        /// </summary>
        private static void BindObjects(IProduct aggregatingProduct, ConstantList<IProductInstance> objectsToBind,
            ProductInstanceId constructionId,
            IErrorsCollector errorsCollector)
        {
            var bindingFailed = ConstructionBindings.TryBindObjectsToConstruction(
                aggregatingProduct,
                objectsToBind,
                constructionId,
                out var bindingSkips,
                out var bindingError);

            if (!bindingFailed)
            {
                errorsCollector.Add(bindingError);
                return;
            }

            foreach (var skip in bindingSkips)
                errorsCollector.Add(skip.Reason);
        }
    }
}
