/*
 * Declares the per-instance step of a pre-order traversal export. From the parent context and the
 * shared export context, it returns a flow-control result made with the supplied builder.
 */
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers
{
    internal interface IConcurrentProductInstanceIfcExporter
    {
        PreOrderTraverseFlowControllerResult<IfcExportTraverserContext> Export(IReadOnlyProductInstance productInstance,
            PreOrderTraverseFlowControllerResultBuilder<IfcExportTraverserContext> builder, IfcExportTraverserContext parentContext,
            IfcExportContext exportContext);
    }
}
