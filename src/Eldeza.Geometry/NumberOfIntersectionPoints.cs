namespace Eldeza.Geometry;

/// <summary>
/// Результат проверки пересечения двух линий.
/// </summary>
internal enum NumberOfIntersectionPoints
{
    /// <summary>Отрезки не пересекаются.</summary>
    Zero,

    /// <summary>Отрезки пересекаются в одной точке.</summary>
    One,

    /// <summary>
    /// Отрезки накладываются друг на друга и имеют бесконечное количество общих точек.
    /// </summary>
    Infinity
}
