using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.Daos;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Families.FamilyPredefinedFieldDescriptions;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.Import.Utils.ObjectType;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.Seta;
using Eldeza.ModelsRepository.Families.FieldDescriptions;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    /// <summary>
    /// Handles one product property. The family description can be null when none is known for the
    /// property.
    /// </summary>
    internal interface IProductPropertyBuildingHandler
    {
        bool TryHandle(ObjectWithPropertiesBuilder builder, IReadOnlyPropertyInstance property, IFamilyDescription? familyDescription,
            IErrorsCollector errorsCollector);
    }
}
