namespace Eldeza.ConnectionTree;

/// <summary>
/// 3D-элемент изображения в трехмерном объемном пространстве.
/// </summary>
/// <remarks>Хранит идентификаторы с неограниченным диапазоном.</remarks>
internal readonly struct Voxel(long xNumber, long yNumber, long zNumber) : IEquatable<Voxel>
{
    /// <summary>
    /// Возвращает идентификатор вокселя по оси X, равный количеству целых миллиметров.
    /// </summary>
    internal long XNumber { get; } = xNumber;

    /// <summary>
    /// Возвращает идентификатор вокселя по оси Y, равный количеству целых миллиметров.
    /// </summary>
    internal long YNumber { get; } = yNumber;

    /// <summary>
    /// Возвращает идентификатор вокселя по оси Z, равный количеству целых миллиметров.
    /// </summary>
    internal long ZNumber { get; } = zNumber;

    /// <inheritdoc />
    public bool Equals(Voxel other)
        => XNumber == other.XNumber
           && YNumber == other.YNumber
           && ZNumber == other.ZNumber;

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (obj is Voxel other)
        {
            return Equals(other);
        }

        return false;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Unchecked lets the multiply by 397 wrap instead of throwing in a checked build; equal
        // voxels still give equal hashes because Equals compares the same three numbers.
        unchecked
        {
            var result = XNumber.GetHashCode();
            result = (result * 397) ^ YNumber.GetHashCode();
            return (result * 397) ^ ZNumber.GetHashCode();
        }
    }
}
