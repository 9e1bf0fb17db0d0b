/*
 * Declares per-property handling for products. Unlike the instance variant, it works on the common
 * object-with-properties builder and accepts a null family description, so implementations must
 * cope without one.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Families;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IProductPropertyBuildingHandler
    {
        bool TryHandle(ObjectWithPropertiesBuilder builder, IReadOnlyPropertyInstance property, IFamilyDescription? familyDescription,
            IErrorsCollector errorsCollector);
    }
}
