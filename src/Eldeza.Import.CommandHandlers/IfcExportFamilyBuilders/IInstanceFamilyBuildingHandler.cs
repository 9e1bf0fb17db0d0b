/*
 * Declares a family building handler for instances. Each call handles one read-only predefined
 * family within the shared instance building context.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IInstanceFamilyBuildingHandler : IFamilyBuildingHandler
    {
        void Handle(InstanceFamilyBuildingContext context, IReadOnlyPredefinedFamily family);
    }
}
