namespace Eldeza.Geometry;

/// <summary>
/// Вариант осей для координатного пространства
/// </summary>
public enum CoordinateAxisKind
{
    /// <summary>
    /// Ось X
    /// </summary>
    X,

    /// <summary>
    /// Ось Y
    /// </summary>
    Y,

    /// <summary>
    /// Ось Z
    /// </summary>
    Z
}
