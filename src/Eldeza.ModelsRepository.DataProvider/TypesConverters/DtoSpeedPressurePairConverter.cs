using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер доменных объектов типа <see cref="SpeedPressurePair"/> и их дто-представления.
/// </summary>
internal sealed class DtoSpeedPressurePairConverter : DtoConverter<SpeedPressurePair, DtoSpeedPressurePair>
{
    /// <summary>
    /// Преобразует объект типа <see cref="SpeedPressurePair"/> в его дто-представление.
    /// </summary>
    /// <param name="objInstance">Конвертируемый объект.</param>
    /// <returns>Дто-представление конвертируемого объекта.</returns>
    public override DtoSpeedPressurePair ToDto(SpeedPressurePair objInstance)
    {
        // Checked here so the exception names this converter's parameter. The DTO constructor
        // repeats the check for its own.
        Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
        return new(objInstance);
    }

    /// <summary>
    /// Создает объект типа <see cref="SpeedPressurePair"/> по его дто-модели.
    /// </summary>
    /// <param name="dtoObject">Дто-представление объекта.</param>
    /// <returns>Доменный-объект.</returns>
    public override SpeedPressurePair FromDto(DtoSpeedPressurePair dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
        // Speed and pressure are both validated inside this call, so a bad stored value throws
        // here.
        return dtoObject.ToSpeedPressurePair();
    }
}
