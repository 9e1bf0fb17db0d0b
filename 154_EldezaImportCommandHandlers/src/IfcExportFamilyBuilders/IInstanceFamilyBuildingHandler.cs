using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.Daos;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base.LocalizationKeys;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.Seta;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    /// <summary>
    /// Handles a predefined instance family whose facade matches FacadeType.
    /// </summary>
    internal interface IInstanceFamilyBuildingHandler : IFamilyBuildingHandler
    {
        void Handle(InstanceFamilyBuildingContext context, IReadOnlyPredefinedFamily family);
    }
}
