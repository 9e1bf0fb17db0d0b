using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер для квадратного метра.
/// </summary>
internal sealed class DtoSquareMeterConverter : DtoConverter<SquareMeter, double>
{
    /// <summary>
    /// Преобразует объект в его дто-представление.
    /// </summary>
    /// <param name="objInstance">Конвертируемый объект.</param>
    /// <returns>Дто-представление конвертируемого объекта.</returns>
    public override double ToDto(SquareMeter objInstance)
    {
        // Stored as a bare double in square metres. FromDto reads it back in the same unit.
        return objInstance.ValueInSquareMeter();
    }

    /// <summary>
    /// Создает объект по его дто-представлению.
    /// </summary>
    /// <param name="dtoObject">Дто-представление объекта.</param>
    /// <returns>Доменный-объект.</returns>
    public override SquareMeter FromDto(double dtoObject)
    {
        // Unlike the speed and resistance converters, there is no CreateOrThrow step. The value
        // goes straight through FromSquareMeter.
        return dtoObject.FromSquareMeter();
    }
}
