/*
 * Serializes an IncutPoint as its connection's instance id plus a position DTO. Both DTO members
 * are nullable init properties, so FromDto checks each one and names the missing member before
 * converting.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoIncutPoint
{
    public DtoInstanceId? InstanceId { get; init; }
    public DtoPosition3D? Position   { get; init; }
}

internal sealed class DtoIncutPointConverter
    : DtoConverter<IncutPoint, DtoIncutPoint>
{
    /// <summary>
    /// AsUntyped turns the typed connection id into a plain InstanceId so the shared InstanceId DTO
    /// conversion applies; FromDto wraps the restored id back into the typed form.
    /// </summary>
    public override DtoIncutPoint ToDto(IncutPoint point)
        => new ()
        {
            InstanceId = point.ConnectionId.AsUntyped().ToDto(),
            Position   = new (point.Position),
        };

    public override IncutPoint FromDto(DtoIncutPoint dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        if (dtoObject.InstanceId == null)
        {
            throw new DtoWasNotInitException($"{nameof(DtoIncutPoint)}.{nameof(DtoIncutPoint.InstanceId)}");
        }

        if (dtoObject.Position == null)
        {
            throw new DtoWasNotInitException($"{nameof(DtoIncutPoint)}.{nameof(DtoIncutPoint.Position)}");
        }

        var instanceId = dtoObject.InstanceId.FromDto();
        return new (new (instanceId), dtoObject.Position.ToPosition());
    }
}
