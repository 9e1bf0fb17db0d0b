using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DataRequirements;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <inheritdoc />
[SpecificFamilyObjectInstanceDataBuilder]
internal sealed class AxisDataBuilder : SpecificFamilyDataBuilderBase<IAxis>
{
    /// <inheritdoc />
    protected override void SetData(IRepositoryReadAccess readAccess, IAxis facade, ObjectInstanceDataTransferObjectBuilder builder, IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
    }

    /// <inheritdoc />
    protected override void SetData(IAxis facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }
}
