/*
 * Declares merging one graphic product instance into its parent's export context. The merge uses
 * the instance's space graphic model, the parent traverser context and the shared export context.
 */
using Prisarix.Common.ValueObjects.Common;

using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

namespace Eldeza.Import.CommandHandlers
{
    internal interface IConcurrentIfcGraphicExporter
    {
        void MergeGraphicIntoParent(IReadOnlyProductInstance graphicInstance, ISpaceGraphicModel spaceGraphicModel, IfcExportTraverserContext parentContext,
            IfcExportContext ifcExportContext);
    }
}
