/*
 * Declares exporting one product instance and returning a transformation matrix. The parent
 * traverser context and the shared export context are passed in.
 */
using Prisarix.Common.ValueObjects.Common;

using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

namespace Eldeza.Import.CommandHandlers
{
    internal interface IConcurrentIfcInstanceExporter
    {
        /// <summary>
        /// The instance building context is nullable, so this can be called without a prepared
        /// building context; the transformation comes back to the caller.
        /// </summary>
        TransformationMatrix ExportAndGetCollapsedTransformation(IReadOnlyProductInstance productInstance,
            ISpaceGraphicModel spaceGraphicModel, IfcExportTraverserContext parentContext, IfcExportContext ifcExportContext,
            IfcInstanceBuildingContext? instanceBuildingContext);
    }
}
