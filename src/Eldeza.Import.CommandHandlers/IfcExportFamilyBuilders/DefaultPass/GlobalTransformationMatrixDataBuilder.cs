using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <inheritdoc />
[SpecificFamilyObjectInstanceDataBuilder]
internal sealed class GlobalTransformationMatrixDataBuilder : SpecificFamilyDataBuilderBase<IGlobalTransformationMatrix>
{
    /// <inheritdoc />
    protected override void SetData(IRepositoryReadAccess readAccess, IGlobalTransformationMatrix facade,
        ObjectInstanceDataTransferObjectBuilder builder, IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
    }

    /// <inheritdoc />
    protected override void SetData(IGlobalTransformationMatrix facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }
}
