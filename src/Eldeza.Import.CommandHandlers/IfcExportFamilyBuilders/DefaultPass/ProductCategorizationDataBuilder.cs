using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <inheritdoc />
[SpecificFamilyObjectInstanceDataBuilder]
internal sealed class ProductCategorizationDataBuilder : SpecificFamilyDataBuilderBase<IProductCategorization>
{
    /// <inheritdoc />
    protected override void SetData(IProductCategorization facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }

    /// <inheritdoc />
    protected override void SetData(IRepositoryReadAccess readAccess, IProductCategorization facade,
        ObjectInstanceDataTransferObjectBuilder builder, IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
    }
}
