using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DataRequirements;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <inheritdoc />
[SpecificFamilyObjectInstanceDataBuilder]
internal sealed class SpaceGripDataBuilder : SpecificFamilyDataBuilderBase<ISpaceGrip>
{
    /// <inheritdoc />
    protected override void SetData(IRepositoryReadAccess readAccess, ISpaceGrip facade,
        ObjectInstanceDataTransferObjectBuilder builder,
        IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
    }

    /// <inheritdoc />
    protected override void SetData(ISpaceGrip facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }
}
