using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер преобразующий объект-значение репозитория в его дто-представление.
/// </summary>
internal sealed class DtoRepositoryObjectIdConverter: DtoConverter<RepositoryObjectId, DtoRepositoryObjectId>
{
    /// <summary>
    /// Преобразует доменное представление в дто-представление.
    /// </summary>
    /// <param name="id">Конвертируемый объект значение.</param>
    /// <returns>Дто-представление конвертируемого объекта-значения.</returns>
    public override DtoRepositoryObjectId ToDto(RepositoryObjectId id)
    {
        // Null is rejected here before delegating, so the exception names this converter's
        // parameter.
        Guard.ThrowIf.Argument.IsNull(id, nameof(id));
        return id.ToDto();
    }

    /// <summary>
    /// Создает объект по дто-представлению.
    /// </summary>
    /// <param name="dtoObject">Дто-представление конвертируемого объекта-значения.</param>
    /// <returns>Объект-значение репозитория.</returns>
    public override RepositoryObjectId FromDto(DtoRepositoryObjectId dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
        // Delegates to the extension methods, so both conversion paths share one field mapping.
        return dtoObject.FromDto();
    }
}
