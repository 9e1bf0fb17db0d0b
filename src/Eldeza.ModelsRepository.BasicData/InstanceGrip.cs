/*
 * Represents one grip of an instance as an immutable value of id, index, 3D location and mode.
 * Equality and hashing both cover all four fields, so separate objects with the same values
 * compare and hash alike.
 */
using System;

using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.ValueObjects.Common;




namespace Eldeza.ModelsRepository.BasicData;


public sealed class InstanceGrip: IEquatable<InstanceGrip>
{
    public InstanceGrip(InstanceId gripId, Int32 gripIndex, Position3D location, GripMode mode)
    {
        (Id, Index, Location, Mode) = (gripId, gripIndex, location, mode);
    }


    /// <summary>
    /// Идентификатор ручки.
    /// </summary>
    public InstanceId Id { get; }

    /// <summary>
    /// Индекс ручки.
    /// </summary>
    public Int32 Index { get; }

    /// <summary>
    /// Расположение ручки.
    /// </summary>
    public Position3D Location { get; }

    /// <summary>
    /// Режим обработки ручки.
    /// </summary>
    public GripMode Mode { get; }


    /// <inheritdoc />
    public Boolean Equals(InstanceGrip? other)
    {
        if(other is null) return false;
        if(ReferenceEquals(this, other)) return true;
        // Equal only when id, index, location and mode all match; location is compared with its
        // own Equals, with no tolerance passed.
        return Id.Equals(other.Id) && Index==other.Index && Location.Equals(other.Location) && Mode==other.Mode;
    }

    /// <inheritdoc />
    public override Boolean Equals(Object? obj)
    {
        if(ReferenceEquals(this, obj)) return true;
        return obj is InstanceGrip other && Equals(other);
    }

    /// <inheritdoc />
    public override Int32 GetHashCode()
    {
        // Folds the four fields together by multiplying the running value by 397 and XOR-ing in
        // the next field, so equal grips hash alike.
        return (((Id.GetHashCode() * 397) ^ Index) * 397 ^ Location.GetHashCode()) * 397 ^ (Int32) Mode;
    }
}
