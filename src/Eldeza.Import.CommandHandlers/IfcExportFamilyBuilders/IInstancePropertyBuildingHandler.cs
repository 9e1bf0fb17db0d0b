/*
 * Declares per-property handling during instance family building. TryHandle receives the building
 * context, the property, the family description and an errors collector, and its bool result tells
 * whether the property was handled.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Eldeza.Import.CommandHandlers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Families;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IInstancePropertyBuildingHandler
    {
        bool TryHandle(InstanceFamilyBuildingContext context, IReadOnlyPropertyInstance property, IFamilyDescription familyDescription, IErrorsCollector errorsCollector);
    }
}
