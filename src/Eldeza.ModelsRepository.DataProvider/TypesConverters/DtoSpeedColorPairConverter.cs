using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер доменных объектов типа <see cref="SpeedColorPair"/> и их дто-представления.
/// </summary>
internal sealed class DtoSpeedColorPairConverter : DtoConverter<SpeedColorPair, DtoSpeedColorPair>
{
    /// <summary>
    /// Преобразует объект типа <see cref="SpeedColorPair"/> в его дто-представление.
    /// </summary>
    /// <param name="objInstance">Конвертируемый объект.</param>
    /// <returns>Дто-представление конвертируемого объекта.</returns>
    public override DtoSpeedColorPair ToDto(SpeedColorPair objInstance)
    {
        // Checked here so the error names this converter's parameter. The DtoSpeedColorPair
        // constructor checks again for its own.
        Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
        return new(objInstance);
    }

    /// <summary>
    /// Создает объект типа <see cref="SpeedColorPair"/> по его дто-модели.
    /// </summary>
    /// <param name="dtoObject">Дто-представление объекта.</param>
    /// <returns>Доменный-объект.</returns>
    public override SpeedColorPair FromDto(DtoSpeedColorPair dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
        // The speed goes through Speed.CreateOrThrow inside this call, so an invalid stored speed
        // throws on load.
        return dtoObject.ToSpeedPressurePair();
    }
}
