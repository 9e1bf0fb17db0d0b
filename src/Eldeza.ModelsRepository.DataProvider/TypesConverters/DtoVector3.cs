/*
 * Serializable copy of a Vector3's X, Y and Z components. ToVector3 builds a new vector from them
 * without further checks.
 */
using Vector3 = Prisarix.Common.ValueObjects.Common.Vector3;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoVector3
{
    public DtoVector3()
    {
    }

    public DtoVector3(Vector3 vector)
    {
        X = vector.X;
        Y = vector.Y;
        Z = vector.Z;
    }

    public Vector3 ToVector3() => new (X, Y, Z);

    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
}
