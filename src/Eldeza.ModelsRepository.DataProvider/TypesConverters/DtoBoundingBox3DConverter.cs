/*
 * Serializable DTO for a 3D bounding box that holds its max and min corners as DtoPosition3D. A
 * converter maps BoundingBox3D to this DTO and back.
 */
using System;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoBoundingBox3D
{
    /// <summary>
    /// Leaves Max and Min null until they are set; ToBoundingBox throws DtoWasNotInitException
    /// while either one is still null.
    /// </summary>
    public DtoBoundingBox3D()
    {
    }

    public DtoBoundingBox3D(BoundingBox3D boundingBox)
    {
        Max = new DtoPosition3D(boundingBox.Max);
        Min = new DtoPosition3D(boundingBox.Min);
    }

    public DtoPosition3D? Max { get; set; }
    public DtoPosition3D? Min { get; set; }

    public BoundingBox3D ToBoundingBox()
    {
        if (Max is null || Min is null)
        {
            // ToString is not overridden in this class, so the exception message carries object's
            // default text, which is the type name.
            throw new DtoWasNotInitException(ToString() ?? string.Empty);
        }

        return new BoundingBox3D(Max.ToPosition(), Min.ToPosition());
    }
}

internal sealed class DtoBoundingBox3DConverter : DtoConverter<BoundingBox3D, DtoBoundingBox3D>
{
    public override DtoBoundingBox3D ToDto(BoundingBox3D objInstance) => new(objInstance);

    public override BoundingBox3D FromDto(DtoBoundingBox3D dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        return dtoObject.ToBoundingBox();
    }
}
