/*
 * For each product instance met in a pre-order traversal during IFC export, decides whether the
 * instance and its subtree are skipped, merged into the parent, passed through or exported. It
 * also returns the context its children will receive. The filters run in a fixed order, and only
 * instances that pass them all and are prepared by the family building provider reach the instance
 * exporter. Repeaters are not exported themselves: their transformation, parent and system are
 * handed down to their children. An exported instance is attached to a spatial container or linked
 * to its parent as part-of, and becomes the parent node for its children.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.Import.CommandHandlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProductInstanceIfcExporter : IConcurrentProductInstanceIfcExporter
    {
        private readonly IConcurrentIfcInstanceExporter _concurrentIfcInstanceExporter;
        private readonly IConcurrentIfcGraphicExporter _concurrentIfcGraphicExporter;

        public ConcurrentProductInstanceIfcExporter(
            IConcurrentIfcInstanceExporter concurrentIfcInstanceExporter,
            IConcurrentIfcGraphicExporter concurrentIfcGraphicExporter)
        {
            ThrowIf.Argument.IsNull(concurrentIfcInstanceExporter, nameof(concurrentIfcInstanceExporter));
            ThrowIf.Argument.IsNull(concurrentIfcGraphicExporter, nameof(concurrentIfcGraphicExporter));

            _concurrentIfcInstanceExporter = concurrentIfcInstanceExporter;
            _concurrentIfcGraphicExporter = concurrentIfcGraphicExporter;
        }

        public PreOrderTraverseFlowControllerResult<IfcExportTraverserContext> Export(
            IReadOnlyProductInstance productInstance,
            PreOrderTraverseFlowControllerResultBuilder<IfcExportTraverserContext> builder,
            IfcExportTraverserContext parentContext,
            IfcExportContext exportContext)
        {
            ThrowIf.Argument.IsNull(parentContext, nameof(parentContext));
            ThrowIf.Argument.IsNull(exportContext, nameof(exportContext));
            ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

            // Every rejection returns SkipCurrentWithNestedNodes, so the whole subtree below the
            // instance is dropped along with it.
            if (!productInstance.TryGetPredefinedFacade<ISpaceGraphicModel>(out var productInstanceSpaceGraphicModel))
            {
                return builder.SkipCurrentWithNestedNodes();
            }

            if (exportContext.InstancesToExcludeFromExport.Contains(productInstance.Id.AsUntyped()))
            {
                return builder.SkipCurrentWithNestedNodes();
            }

            if (productInstance.ContainsPredefinedFamilies<ISpaceConnectionPoint>())
            {
                return builder.SkipCurrentWithNestedNodes();
            }

            if (productInstance.ContainsPredefinedFamilies<IConstruction>())
            {
                return builder.SkipCurrentWithNestedNodes();
            }

            // A graphic is merged into its parent's export instead of becoming its own node, and
            // its children are still skipped.
            if (productInstance.ContainsPredefinedFamilies<IGraphic>())
            {
                _concurrentIfcGraphicExporter.MergeGraphicIntoParent(productInstance, productInstanceSpaceGraphicModel, parentContext, exportContext);
                return builder.SkipCurrentWithNestedNodes();
            }

            // The system filter applies only when some systems are excluded and the instance has a
            // current system selection. It uses the instance's own system id or one inherited from
            // a repeater above. A missing id is checked as InstanceId.Empty.
            if (exportContext.ExcludedSystems.Count > 0 && productInstance.ContainsPredefinedFamilies<ICurrentSystemSelection>()
                && exportContext.IsSystemExcluded(GetOwnOrInheritedSystemId(productInstance, parentContext) ?? InstanceId.Empty))
            {
                return builder.SkipCurrentWithNestedNodes();
            }

            // The errors collector is passed to preparation, and a failed preparation skips the
            // subtree.
            if (!exportContext.FamilyBuildingProvider.TryPrepareInstanceForExport(
                    productInstance,
                    exportContext.ErrorsCollector,
                    out var instanceBuildingContext))
            {
                return builder.SkipCurrentWithNestedNodes();
            }

            // Computed before the repeater branch so repeaters pass the nested affiliation context
            // on too. The container id is used only for exported instances.
            var nestedAffiliationContext = parentContext.NestedAffiliationContext.GetNestedContext(
                productInstance, out var containerInstanceId);

            if (productInstance.Product.IsRepeater())
            {
                // For example, a parent collapsed transformation Tp and a repeater transformation
                // Tr give children Tp * Tr. Their parent node and container stay those of the
                // repeater's parent.
                return builder.SetAdditionalDataToCurrentAndVisitNestedNodes(new IfcExportTraverserContext(
                       parentContext.CollapsedTransformation * productInstanceSpaceGraphicModel.Transformation,
                       parentContext.ParentNodeInstanceId,
                       GetOwnOrInheritedSystemId(productInstance, parentContext),
                       nestedAffiliationContext,
                       parentContext.ParentNodeContainer));
            }

            // The returned transformation is the one this instance's children accumulate from.
            var nestedCollapsedTransformation = _concurrentIfcInstanceExporter.ExportAndGetCollapsedTransformation(productInstance, productInstanceSpaceGraphicModel,
                parentContext, exportContext, instanceBuildingContext);

            var currentNodeEntity = productInstance.Id.AsUntyped();

            var spatialStructure = exportContext.SpatialStructure;
            // With no matching container, the instance is linked to its parent node through a
            // part-of relation instead.
            if (spatialStructure.TryGetContainer(containerInstanceId, parentContext.ParentNodeContainer, out var parentNodeContainer))
            {
                spatialStructure.AttachToContainer(currentNodeEntity, parentNodeContainer, parentContext.ParentNodeInstanceId, parentContext.ParentNodeContainer);
            }
            else
            {
                exportContext.IfcProjectDtoBuilder.TryAddPartOfRelation(currentNodeEntity, parentContext.ParentNodeInstanceId);
            }

            // A null inherited system means system inheritance stops at exported nodes.
            // Descendants use their own id unless a repeater between them carries one.
            return builder.SetAdditionalDataToCurrentAndVisitNestedNodes(
                new IfcExportTraverserContext(nestedCollapsedTransformation,
                    currentNodeEntity,
                    ParentNodeInheritedSystemId: null,
                    nestedAffiliationContext,
                    parentNodeContainer));
        }

        private InstanceId? GetOwnOrInheritedSystemId(IReadOnlyProductInstance productInstance, IfcExportTraverserContext parentContext)
        {
            // Returns null when neither the instance nor the parent context has a system id.
            return productInstance.TryGetSystemId(out var ownSystemId)
                ? ownSystemId
                : parentContext.ParentNodeInheritedSystemId;
        }
    }
}
