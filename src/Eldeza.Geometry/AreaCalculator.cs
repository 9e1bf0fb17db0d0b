using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// Площадь сечения профиля трубы по его ширине и высоте.
/// </summary>
public static class AreaCalculator
{
    /// <summary>
    /// Эллипс: π·ширина·высота/4; прямоугольник: ширина·высота.
    /// </summary>
    public static Area CalculateArea(PipeProfileType profileType, Length width, Length height)
    {
        SquareMeter rectangle = width.Meter * height.Meter;
        return profileType switch
        {
            PipeProfileType.Ellipse => Area.CreateOrThrow(rectangle * (Math.PI / 4)),
            PipeProfileType.Rect => Area.CreateOrThrow(rectangle),
            _ => throw new ArgumentOutOfRangeException(nameof(profileType), profileType, null),
        };
    }
}
