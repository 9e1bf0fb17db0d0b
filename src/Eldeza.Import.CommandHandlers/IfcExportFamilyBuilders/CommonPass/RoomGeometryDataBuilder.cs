/*
 * Copies a room family's height and reference points into the room builder of the instance being
 * built, but only when that instance has a room builder.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// A <see cref="IRoom"/> family data builder.
/// </summary>
[CommonInstanceFamilyDataBuilder]
internal sealed class RoomGeometryDataBuilder : CommonInstanceFamilyDataBuilderBase<IRoom>
{
    /// <inheritdoc/>
    protected override void SetData(InstanceFamilyBuildingContext context, IRoom facade)
    {
        ThrowIf.Argument.IsNull(context);
        ThrowIf.Argument.IsNull(facade);

        // Instances without a room builder get nothing from this builder.
        if (context.InstanceBuilder.Room is not {} roomBuilder)
        {
            return;
        }

        // The ??= keeps a geometry set earlier; only a null geometry gets the height paired with
        // the reference points as a constant list.
        roomBuilder.Geometry ??= (facade.Height, facade.ReferencePoints.ToConstantList());
    }
}
