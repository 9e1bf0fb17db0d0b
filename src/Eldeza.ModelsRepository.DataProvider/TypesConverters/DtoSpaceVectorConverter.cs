using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер доменных объектов типа <see cref="SpaceVector"/> и их дто-представления.
/// </summary>
internal sealed class DtoSpaceVectorConverter : DtoConverter<SpaceVector, DtoSpaceVector>
{
    /// <summary>
    /// Преобразует объект типа <see cref="SpaceVector"/> в его дто-представление.
    /// </summary>
    /// <param name="objInstance">Конвертируемый объект.</param>
    /// <returns>Дто-представление конвертируемого объекта.</returns>
    public override DtoSpaceVector ToDto(SpaceVector objInstance)
    {
        // Unit conversion lives in DtoSpaceVector itself. This converter only adapts it to the
        // DtoConverter contract.
        return new(objInstance);
    }

    /// <summary>
    /// Создает объект типа <see cref="SpaceVector"/> по его дто-модели.
    /// </summary>
    /// <param name="dtoObject">Дто-представление объекта.</param>
    /// <returns>Доменный-объект.</returns>
    public override SpaceVector FromDto(DtoSpaceVector dtoObject)
    {
        // A null DTO is rejected with an argument error before ToSpaceVector is called on it.
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
        return dtoObject.ToSpaceVector();
    }
}
