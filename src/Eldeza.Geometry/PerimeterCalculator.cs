using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// Периметр сечения профиля трубы по его ширине и высоте.
/// </summary>
public static class PerimeterCalculator
{
    /// <summary>
    /// Прямоугольник: 2·(ширина + высота); эллипс: по формуле Рамануджана (для круга точно π·d).
    /// </summary>
    public static Length CalculatePerimeter(PipeProfileType profileType, Length width, Length height)
    {
        double a = ValueObjectsAccess.Meter.ValueInMeter(width.Meter) / 2;
        double b = ValueObjectsAccess.Meter.ValueInMeter(height.Meter) / 2;
        double perimeter = profileType switch
        {
            PipeProfileType.Ellipse => Math.PI * (3 * (a + b) - Math.Sqrt((3 * a + b) * (a + 3 * b))),
            PipeProfileType.Rect => 4 * (a + b),
            _ => throw new ArgumentOutOfRangeException(nameof(profileType), profileType, null),
        };
        return Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(perimeter));
    }
}
