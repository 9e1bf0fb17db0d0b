/*
 * Turns the current-building property of a product composition into a decomposition relation in
 * the IFC project result. The relation links the composition to the bottom instance of the
 * selected building.
 */
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

[SpecificModelPropertySetter]
internal sealed class CurrentBuildingModelPropertySetter : SpecificModelPropertySetterBase<ICurrentBuildingSelection, InstanceId>
{
    public CurrentBuildingModelPropertySetter(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
        : base(fieldIdProvider, facade => facade.BuildingId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
    }

    public override void SetProperty(IRepositoryReadAccess readAccess, IfcProjectDataTransferObjectBuilder exportResultBuilder, IReadOnlyProductInstanceComposition composition, IReadOnlyPropertyInstance property)
    {
        Guard.ThrowIf.Argument.IsNull(composition);
        Guard.ThrowIf.Argument.IsNull(property);
        Guard.ThrowIf.Argument.IsNull(exportResultBuilder);

        // The evaluated value is unboxed to InstanceId, so a value of any other type throws
        // InvalidCastException.
        InstanceId targetInstanceId = (InstanceId) property.Evaluate().Value;

        // InstanceId.Empty means no building is selected, and then no relation is added.
        if (!targetInstanceId.Equals(InstanceId.Empty))
        {
            exportResultBuilder.TryAddDecomposeRelation(composition.Id, targetInstanceId.GetBottomInstanceId());
        }
    }
}
