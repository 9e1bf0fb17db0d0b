using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер для сопротивления.
/// </summary>
internal sealed class DtoResistanceConverter : DtoConverter<Resistance, double>
{
    /// <summary>
    /// Преобразует объект в его дто-представление.
    /// </summary>
    /// <param name="objInstance">Конвертируемый объект.</param>
    /// <returns>Дто-представление конвертируемого объекта.</returns>
    public override double ToDto(Resistance objInstance)
    {
        // Stored as a bare double in ohms. FromDto must read it back in the same unit.
        return objInstance.Ohm.ValueInOhm();
    }

    /// <summary>
    /// Создает объект по его дто-представлению.
    /// </summary>
    /// <param name="dtoObject">Дто-представление объекта.</param>
    /// <returns>Доменный-объект.</returns>
    public override Resistance FromDto(double dtoObject)
    {
        // CreateOrThrow throws for values Resistance does not accept, so a bad stored number fails
        // on load.
        return Resistance.CreateOrThrow(dtoObject.FromOhm());
    }
}
