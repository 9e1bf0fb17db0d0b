namespace Eldeza.Geometry;

/// <summary>
/// Константы для сеток. 
/// </summary>
public static class MeshConstants
{
    /// <summary>Количество индексов на одно лицо сетки (треугольник).</summary>
    public const int IndicesPerFace = 3;

    /// <summary>Количество лиц, из которых строится одна сторона прямоугольников.</summary>
    private const int FacesPerRectangle = 2;

    /// <summary>Количество индексов на одно лицо прямоугольников сетки.</summary>
    public const int IndicesPerRectangle = FacesPerRectangle * IndicesPerFace;
}
